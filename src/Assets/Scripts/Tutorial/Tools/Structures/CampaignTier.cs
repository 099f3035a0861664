/*
 * Groups campaign fighters under one tier. Init sets the tier name from CampaignTiersGSI storage
 * and creates the fighter list, so it must precede AddFighter, which records each CampaignItem and
 * reparents it under the grid. Lock shows the lock object.
 */
using UnityEngine;
using Obravel.Storage;
using System.Collections.Generic;
using Common.Models.StorageModels.GridStorageItems;

public class CampaignTier : MonoBehaviour
{

    //--Serialized--
    [SerializeField]
    private UILabel tierNameLabel;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObject lockObject;

    //--Private--
    private System.Collections.Generic.List<CampaignItem> fighters;
    private byte storageID;

    public void Init(byte storageID)
    {
        tierNameLabel.text = Storage.GetGrid<CampaignTiersGSI>().Get(storageID).Name;
        fighters = new List<CampaignItem>();
    }

    public void AddFighter(CampaignItem ci)
    {
        fighters.Add(ci);
        ci.transform.parent = grid.transform;
        grid.enabled = true;
    }

    public void Lock()
    {
        lockObject.SetActive(true);
    }
	
}
