/*
 * Each page request asks for fights from startPlace with a null fighter id. Every fight is paired
 * with the gym's own fighter id before the list goes to the grid's callback. Once gotAllTheData is
 * set, calls return without a request.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using UnityEngine;

// The fights of all the gym's fighters: FighterHistory's list without a fighter id.
public class AllFightersHistory : InfiniteGridScreen
{
    [SerializeField]
    UILabel noHistoryLabel;

    public override void GetData(int startPlace, int count, System.Action<List<object>> receivedCallback)
    {
        if (gotAllTheData)
            return;

        base.GetData(startPlace, count, receivedCallback);

        CustomNetwork.Operations.FightHistoryOp.SendRequest(response =>
        {
            Singleton<PopupSystem>.Instance.HideLoadingAnimation();

            // If the screen is no longer alive, the page is dropped; the loading animation is
            // already hidden.
            if (isAlive == false)
                return;

            var fights = new List<object>();
            foreach (var item in response.GetFights())
            {
                // Red counts when the gym owns that fighter, else blue: a red id of 12 that is
                // missing from AllFighters gives BlueId.
                long fighterId = Singleton<GymManager>.Instance.Gym.AllFighters.ContainsKey(item.RedId) ? item.RedId : item.BlueId;
                fights.Add(new KeyValuePair<FightHistoryDTO, long>(item, fighterId));
            }

            if (receivedCallback != null)
                receivedCallback(fights);

            // Shown only when the grid holds no items after this page.
            if (noHistoryLabel != null)
                noHistoryLabel.gameObject.SetActive(scrollViewManager.itemDatas.Count == 0);
        }, new FightHistoryRequest(null, (short)startPlace, (byte)count), errorCode =>
        {
            Singleton<PopupSystem>.Instance.HideLoadingAnimation();
            OperationErrorHandler.OnlyWriteLogs(errorCode);
        });
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.history);
        base.RefreshScreen();
    }
}
