/*
 * Shows the top-gym high score list. Init first fetches the user's gym ranks at global, regional
 * and local scope into userRank. Only then does it run the shared resource setup, so rank-relative
 * paging has its numbers before the first load. A failed fetch shows an error popup that goes back
 * a screen.
 */
using System;
using System.Collections.Generic;

using Obravel.Operations.CustomOperations;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Operations.DataTransferObjects;
using Common.Enums;
using I2.Loc;

public class HighScoreGym : HighscoreScreen
{
    public override void Init()
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
        InitScroll();

        CustomNetwork.Operations.GetHighscoreRanksOp.SendRequest(new OperationResponseHandler<GetHighscoreRanksResponse>((response) =>
        {
            userRank.x = response.TopGymRank;
            userRank.y = response.TopRegionGymRank;
            userRank.z = response.TopLocalGymRank;
            OnResoursesLoaded();
        }), new GetHighscoreRanksRequest(), (errorCode) =>
        {
            OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
        });

    }

    /// <summary>
    /// Closes this screen by reopening the previous bundle, then opens the top-manager screen in
    /// its place.
    /// </summary>
    public void GoToPointsMode()
    {
        Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true); // close this menu
        var newBundle = Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Manager_HighScore_TopManager, true, false, true, true);
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.TopPrestige);
    }

    /// <summary>
    /// Both the base call and the request use the shifted start from GetModifiedStartValue. With
    /// the your-rank filter, the page therefore starts a few places above the user's rank. Errors
    /// are only logged, and the callback is not invoked.
    /// </summary>
    public override void GetData(int startPlace, int count, System.Action<List<object>> receivedCallback)
    {
        if (gotAllTheData) return;

        base.GetData(GetModifiedStartValue(startPlace), count, receivedCallback);

        CustomNetwork.Operations.GetHighscoresOp.SendRequest(new OperationResponseHandler<GetHighscoresResponse>((highscoresResponse) =>
        {
            var list = new List<object>();
            foreach (HighscoreDTO hsDTO in highscoresResponse.GetList())
            {
                list.Add(hsDTO);
            }
            receivedCallback(list);
        }), new GetHighscoresRequest(
            HighscoreType.TopGyms,
            GetModifiedStartValue(startPlace),
            (byte)count,
            weightClass: null,
            gender: null,
            region: GetRegion(),
            nationality: GetNationality()),
            (errorCode) => { OperationErrorHandler.OnlyWriteLogs(errorCode); });
    }

    /// <summary>
    /// Offers only top ranks and your rank, with no friends entry, so filter 2 cannot be chosen on
    /// this screen.
    /// </summary>
    protected override Dictionary<byte, string> GetFilterDic()
    {
        var dic = new Dictionary<byte, string>();
        dic.Add(0, "Top Ranks");
        dic.Add(1, "Your Rank");

        return dic;
    }
}
