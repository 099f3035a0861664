/*
 * Fills the cash-income grid of an administration screen with rows: each row is a copy of the post
 * prefab, added as a child of that grid and initialised with a label, a value and a flag.
 */
using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;


using I2.Loc;
using UnityEngine;
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;

public class ManagerAdmin : MMAScreen
{
    [SerializeField]
    private UIGrid cashIncome;
    [SerializeField]
    private UIGrid cashOutgoing;

    [SerializeField]
    private UIGrid prestigeIncome;
    [SerializeField]
    private UIGrid prestigeOutgoing;

    [SerializeField]
    private GameObject postPrefab;


    /// <summary>
    /// Adds four rows in a fixed order (Member Fee, Events, Fighting, Total), each with the value
    /// 100. Nothing here clears the grid first, so a second call adds a second set of rows.
    /// </summary>
    public void InitializePosts()
    {
        var cashMemberFee = NGUITools.AddChild(cashIncome.gameObject, postPrefab).GetComponent<ManagerAdminPost>();
        cashMemberFee.Init("Member Fee", 100, false);
        var cashEvents = NGUITools.AddChild(cashIncome.gameObject, postPrefab).GetComponent<ManagerAdminPost>();
        cashEvents.Init("Events", 100, true);
        var cashFighting = NGUITools.AddChild(cashIncome.gameObject, postPrefab).GetComponent<ManagerAdminPost>();
        cashFighting.Init("Fighting", 100, false);
        var cashTotalIncome = NGUITools.AddChild(cashIncome.gameObject, postPrefab).GetComponent<ManagerAdminPost>();
        cashTotalIncome.Init("Total", 100, true);
    }
}
