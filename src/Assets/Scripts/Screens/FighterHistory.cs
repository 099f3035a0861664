/*
 * Shows one fighter's fight history in an infinitely scrolling grid that fetches pages from the
 * server. Init(fighter) stores the fighter before base initialization, and GetData, RefreshScreen
 * and the request callback all read its ID. On the first CullShow a coroutine pins the scroll view
 * to its start every frame while the screen slides in, and SlideDone clears swiping to end that
 * loop. Each fetched fight is paired with the fighter ID before going to the grid callback, and a
 * label appears when the grid holds no items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Helpers;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using UnityEngine;
using Obravel.Logger;

public class FighterHistory : InfiniteGridScreen
{
    [SerializeField]
    UILabel noHistoryLabel;

    Assets.Scripts.User.FighterInfo fighter;
    bool started;

    public bool swiping;

    public FighterHistory() : base()
    {
    }

    public override void Init()
    {
    }

    /// <summary>
    /// Use this overload, since the parameterless Init does nothing; fighter is assigned first so
    /// it is already set for any base initialization that reads it.
    /// </summary>
    public void Init(Assets.Scripts.User.FighterInfo _fighter)
    {
        fighter = _fighter;
        base.Init();
    }

    public override void CullShow()
    {
        if (started == false)
        {
            scrollViewManager.mScrollView.ResetPosition();
            started = true;
            // Keeps Fixate looping until SlideDone sets it back to false.
            swiping = true;
            if (this.gameObject.activeSelf)
                StartCoroutine(Fixate());
        }
        else
        {
            scrollViewManager.mScrollView.ResetPosition();
        }
        base.CullShow();
    }

    /// <summary>
    /// While the slide runs, each frame re-anchors the panel, zeroes the grid position and resets
    /// the scroll; after it ends, waits two more frames and resets once more.
    /// </summary>
    IEnumerator Fixate()
    {
        while (swiping)
        {
            scrollViewManager.mScrollView.panel.ResetAndUpdateAnchors();
            scrollViewManager.mGrid.transform.localPosition = Vector3.zero;
            scrollViewManager.mScrollView.ResetPosition();
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        scrollViewManager.mScrollView.panel.ResetAndUpdateAnchors();
        scrollViewManager.mScrollView.ResetPosition();
    }

    public override void SlideDone()
    {
        base.SlideDone();
        swiping = false;
    }

    /// <summary>
    /// No request is sent once gotAllTheData is set; startPlace must fit a short and count a byte
    /// (0–255), because both are cast for the request.
    /// </summary>
    public override void GetData(int startPlace, int count, System.Action<List<object>> receivedCallback)
    {
        if (gotAllTheData)
            return;

        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
        base.GetData(startPlace, count, receivedCallback);

        CustomNetwork.Operations.FightHistoryOp.SendRequest(response =>
        {
            Singleton<PopupSystem>.Instance.HideLoadingAnimation();
            
            // The response can arrive after the screen is gone, so the loading animation is hidden
            // before these checks and is never left showing.
            if (isAlive == false)
                return;

            if (gameObject == null)
                return;

            var fights = new List<object>();
            foreach (var item in response.GetFights())
            {
                // Each grid item is a pair of the fight and the viewed fighter's ID.
                fights.Add(new KeyValuePair<FightHistoryDTO, long>(item, fighter.ID));
            }

            if (receivedCallback != null)
                receivedCallback(fights);

            if (noHistoryLabel != null)
                noHistoryLabel.gameObject.SetActive(scrollViewManager.itemDatas.Count == 0);
        },new FightHistoryRequest(fighter.ID,(short) startPlace,(byte) count),errorCode =>
        {
            Singleton<PopupSystem>.Instance.HideLoadingAnimation();
            OperationErrorHandler.OnlyWriteLogs(errorCode);
        });
    }

    public override void RefreshScreen()
    {
        if (fighter == null)
        {
            return;
        }

        // The title is red when the fighter is among the gym's AllFighters and blue otherwise.
        Color titleColor = !Singleton<GymManager>.Instance.Gym.AllFighters.Any(f => f.Value.ID == fighter.ID)
                ? Color.blue
                : Color.red;
        NavigationPanelHelper.ChangeCrossPanelTitle(fighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname(),false, titleColor );
        base.RefreshScreen();
    }
}
