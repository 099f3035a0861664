/*
 * Shows quest achievements one at a time in a scroll view. PopAchievement replaces the queue,
 * builds one element per quest and starts PlayQueue. PlayQueue centers each element, has it pop,
 * and waits for ElementClaimed to set next. ElementClaimed requests the reward and moves on
 * without waiting for the reply. FillAchievements can append quests while the queue plays. An
 * unfinished last entry slides away, and the popper then destroys itself after five seconds.
 */
using UnityEngine;
using Common.Operations.RequestAndResponse;
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using System;
using System.Linq;
using System.Collections;
using Obravel.Operations.CustomOperations;
using Obravel.Operations;
using Common.Operations;
using Obravel.Storage;
using Obravel.Logger;


public class AchievementPopper : MonoBehaviour {

    [SerializeField]
    private UIScrollView scrollview;
    [SerializeField]
    private GameObject grid;
    [SerializeField]
    private GameObject achievementPrefab;

    private List<ClaimableAchievementElement> instanceQueue;
    private List<UserQuestDTO> achievQueue;
    private bool lastNotCompleted;
    private Action<ClaimableAchievementElement> AchievmentClaimCallback = null;
    private bool next;
    private UICenterOnChild centerer;

    private int amountOfAchievs;
	

    /// <summary>
    /// When _lastNotCompleted is true, the final quest slides to the manager instead of popping.
    /// </summary>
    public void PopAchievement(List<UserQuestDTO> theList, bool _lastNotCompleted, Action<ClaimableAchievementElement> achievmentClaimCallback = null) {

        Debug.Log("Batch");
        AchievmentClaimCallback = achievmentClaimCallback;
        lastNotCompleted = _lastNotCompleted;
        achievQueue = theList;
        CreateInstances();
        StartCoroutine(PlayQueue());
    }

    /// <summary>
    /// Does not touch lastNotCompleted, so the value from an earlier batch call (false by default)
    /// still applies.
    /// </summary>
    public void PopAchievement(UserQuestDTO achiev, Action<ClaimableAchievementElement> achievmentClaimCallback = null) {

        Debug.Log("Single");
        AchievmentClaimCallback = achievmentClaimCallback;
        achievQueue = new List<UserQuestDTO>() { achiev };
        CreateInstances();
        StartCoroutine(PlayQueue());
    }

    /// <summary>
    /// Quests already queued are skipped, and new ones are numbered downward from the new total.
    /// For example, three queued quests (3, 2, 1) plus two new ones get 5 and 4.
    /// </summary>
    public void FillAchievements(List<UserQuestDTO> achievs) {
        var toFill = new List<UserQuestDTO>();
        foreach (var achiev in achievs) {
            if (!achievQueue.Contains(achiev))
                toFill.Add(achiev);
        }
        if (toFill.Count < 1)
            return;
        achievQueue.AddRange(toFill);
        int count = achievQueue.Count;
        foreach (var achiev in toFill) {
            var achievement = NGUITools.AddChild(grid, achievementPrefab).GetComponent<ClaimableAchievementElement>();
            achievement.Init(achiev, count);
            instanceQueue.Add(achievement);
            count--;
        }
        amountOfAchievs = instanceQueue.Count;
        grid.GetComponent<UIGrid>().Reposition();
    }

    private void CreateInstances() {
        // Removes elements from a previous call; entries that are already destroyed compare as
        // null and are skipped.
        if(instanceQueue != null) {
            foreach (var item in instanceQueue) {
                if (item != null)
                    GameObject.Destroy(item.gameObject);
            }
        }
        
        instanceQueue = new List<ClaimableAchievementElement>();
        int count = achievQueue.Count;
        foreach (var achiev in achievQueue) {
            var achievement = NGUITools.AddChild(grid, achievementPrefab).GetComponent<ClaimableAchievementElement>();
            achievement.Init(achiev,count);
            instanceQueue.Add(achievement);
            count--;
        }
    }

    IEnumerator PlayQueue() {

        if (centerer == null)
            centerer = scrollview.GetOrAddComponent<UICenterOnChild>();

        bool playing = true;
        int index = 0;
        // This loop never exits. After each pass it resumes at index, so quests added later by
        // FillAchievements play on the next frame.
        while (playing) {
            amountOfAchievs = instanceQueue.Count; 
            // amountOfAchievs is re-read on every iteration, so quests added mid-pass extend the
            // pass and can turn the former last element into a popping one.
            for (int i = index; i < amountOfAchievs; i++) {
                
                Debug.Log("Count: " + instanceQueue.Count + " Index: " + i + " AmountOfAchievs: " + amountOfAchievs);
                var ae = instanceQueue[i];
                if (ae != null) {

                    centerer.enabled = true;
                    centerer.SetScrollView(scrollview);
                    centerer.CenterOn(ae.transform);

                        // Cancels any pending DestroyDelayed or RefreshDelayed left by the
                        // previous element.
                        CancelInvoke();
                    if (i < amountOfAchievs-1 || !lastNotCompleted) {
                        ae.Pop(ElementClaimed);
                    }
                    else {
                        ae.SlideToManager();
                        Invoke("DestroyDelayed", 5f);
                       
                    }
                    Invoke("RefreshDelayed", 0.05f);
                    // next is set only in ElementClaimed, the callback handed to Pop.
                    yield return new WaitWhile(() => !next);
                    next = false;
                }
            }
            index = amountOfAchievs;
            yield return null;
        }
    }

    void RefreshDelayed() {
        scrollview.panel.Invalidate(true);
    }

    void DestroyDelayed() {

        // The overlay is reported finished only when MainScreen is the current screen.
        var mainScreen = ScreensManager.Instance.CurrentScreen as MainScreen;
        if (mainScreen!=null)
            mainScreen.OverlayFinished(MainScreen.OverlayType.ACHIEVEMENTS);
        Destroy(this.gameObject);


    }

    void ElementClaimed(ClaimableAchievementElement cae) {

        // Both the success and failure handlers run the claim callback, so the caller hears back
        // even when collection fails.
        CustomNetwork.Operations.CollectQuestRewardOp.SendRequest(new OperationResponseHandler<CollectQuestRewardResponse>((CollectQuestRewardResponse response) => {

            if (AchievmentClaimCallback != null)
                AchievmentClaimCallback.Invoke(cae);

            NotificationManager.Instance.UpdateNotifications();

            return;
        }),
            new CollectQuestRewardRequest(cae.questData.StorageQuestId),
            new FailCallback((code) => {
                Log.e("[LoadingManager] Load quests fail: {0}", (CustomErrorCode)code);
                if (AchievmentClaimCallback != null)
                    AchievmentClaimCallback.Invoke(cae);
                return;
            }),
        null);

        cae.Dissolve();

       next = true;
    }
}
