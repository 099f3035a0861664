/*
 * Shows the top-manager (points) high score list. Init fetches the user's manager ranks first and
 * stores the global, regional and local values in userRank before the shared setup runs. This
 * gives paging around the user's own rank its starting numbers. A failed fetch shows a popup and
 * goes back.
 */
using System;
using System.Collections.Generic;

using Obravel.Operations.CustomOperations;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Operations.DataTransferObjects;

using I2.Loc;

public class HighScoreManager : HighscoreScreen
{
    public override void Init()
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
        InitScroll();

        CustomNetwork.Operations.GetHighscoreRanksOp.SendRequest(new OperationResponseHandler<GetHighscoreRanksResponse>((response) =>
        {
            userRank.x = response.TopManagerRank;
            userRank.y = response.TopRegionManagerRank;
            userRank.z = response.TopLocalManagerRank;
            OnResoursesLoaded();
        }), new GetHighscoreRanksRequest(), (errorCode) =>
        {
            OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
        });
    }

    /// <summary>
    /// Replaces this screen with the top-gym screen: the previous bundle is reopened first, which
    /// closes this one.
    /// </summary>
    public void GoToPrestigeMode()
    {
        Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true); // close this menu
        var newBundle = Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Manager_HighScore_TopGym, true, false, true, true);
    }


    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.TopPoints);
    }

    /// <summary>
    /// The shifted start is used for both the base call and the request, so the two agree. With the
    /// your-rank filter, local scope and a local rank of 40, startPlace 0 requests from place 37.
    /// Failures are only logged.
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
            Common.Enums.HighscoreType.TopManagers,
            GetModifiedStartValue(startPlace),
            (byte)count,
            weightClass: null,
            gender: null,
            region: GetRegion(),
            nationality: GetNationality()),
            (errorCode) => { OperationErrorHandler.OnlyWriteLogs(errorCode); });
    }

    /// <summary>
    /// Follows the same rule as the base: returns the user's nationality when the local entry (0)
    /// is selected, and none otherwise.
    /// </summary>
    protected override byte? GetNationality()
    {

        return currentRegion == 0 ? AccountState.User.NationalityID : null as byte?;
    }

    protected override Dictionary<byte, string> GetFilterDic()
    {
        var dic = new Dictionary<byte, string>();
        dic.Add(0, "Top Ranks");
        dic.Add(1, "Your Rank");

        return dic;
    }
}
