/*
 * Shows the top-fighter high score list and adds weight-class and gender toggles to the shared
 * region and filter dropdowns. Init sets up scrolling and the shared dropdowns first, then the
 * toggles. Each toggle callback stores its choice and may reset the list. GetData sends one
 * TopFighters request per page with every current choice and passes the entries on as plain
 * objects.
 */
using Obravel.Storage;
using I2.Loc;
using UnityEngine;

using Obravel.Operations.CustomOperations;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Operations.CustomOperations;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;

public class HighScoreFighter : HighscoreScreen
{
    [SerializeField]
    private ButtonToggle RegionToggle;
    [SerializeField]
    private ButtonToggle WeghtclassToggle;
    [SerializeField]
    private ButtonToggle GenderToggle;

    private byte? currentWeightClass;
    private byte? currentGender;

    private readonly byte[] allFighterTypes = { 0, 1 };
    private string[] allFighterToggleNames;

    public override void Init()
    {
        allFighterToggleNames = new string[] {
            ScriptLocalization.Screens_Highscore.allFighters,
            ScriptLocalization.Screens_Highscore.myFighters,
            "Friends"
        };

        // OnResoursesLoaded runs before the toggles below are initialised. Its data reset
        // therefore happens while weight class and gender still hold their previous values, which
        // are null on first open.
        InitScroll();
        OnResoursesLoaded();

        //Button toggles
        currentWeightClass = WeghtclassToggle.Init(Storage.GetGrid<WeightClassGSI>().Keys, WeightClassTogglePressed);
        currentGender = GenderToggle.Init(Storage.GetGrid<GenderGroupGSI>().Keys, GenderTogglePressed);
    }

    /// <summary>
    /// Stores the chosen weight class, where null means any, and returns the label to show. For
    /// example, null gives the localised any-weight text, and index 2 gives the Name of weight
    /// class 2 from storage.
    /// </summary>
    private string WeightClassTogglePressed(byte? index, bool updateData)
    {
        currentWeightClass = index;
        if(updateData) ResetData();
        return index == null ? ScriptLocalization.Screens_Highscore.anyWeight : Storage.GetGrid<WeightClassGSI>().Get((byte)index).Name;
    }

    private string GenderTogglePressed(byte? index, bool updateData)
    {
        currentGender = index;
        if (updateData) ResetData();
        return index == null ? ScriptLocalization.Screens_Highscore.anyGender : Storage.GetGrid<GenderGroupGSI>().Get((byte)index).Name;
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.bestFighter);
    }

    /// <summary>
    /// The byte cast on count keeps only the low eight bits, so a page must stay at or below 255
    /// entries. The first boolean argument is true for the your-rank filter and the second for the
    /// friends filter. On failure the error is only logged and receivedCallback is not called.
    /// </summary>
    public override void GetData(int startPlace, int count, System.Action<System.Collections.Generic.List<object>> receivedCallback)
    {
        if (gotAllTheData) return;

        base.GetData(startPlace, count, receivedCallback);

        CustomNetwork.Operations.GetHighscoresOp.SendRequest(new OperationResponseHandler<GetHighscoresResponse>((highscoresResponse) =>
        {
            var list = new System.Collections.Generic.List<object>();
            foreach (HighscoreDTO hsDTO in highscoresResponse.GetList()) {
                list.Add(hsDTO);
            }
            receivedCallback(list);
        }), new GetHighscoresRequest(
            Common.Enums.HighscoreType.TopFighters,
            startPlace,
            (byte)count,
            null,
            currentGender,
            GetRegion(),
            GetNationality(),
            currentFilter == 1,
            currentWeightClass,
            currentFilter == 2),
            (short code) => { Obravel.Logger.Log.e("[HighScoreFighter] GetHighscoresRequest failed {0}", (CustomErrorCode)code);});
    }

    /// <summary>
    /// A stored 255 and the friends filter both give no region. A value of 0 also gives no region
    /// here, because GetNationality sends the user's own nationality for that case.
    /// </summary>
    protected override byte? GetRegion()
    {
        return (currentRegion == 0 || currentRegion == 255 || currentFilter == 2) ? null : currentRegion;
    }

    protected override byte? GetNationality()
    {
        return currentRegion == 0 ? AccountState.User.NationalityID : null as byte?;
    }
}
