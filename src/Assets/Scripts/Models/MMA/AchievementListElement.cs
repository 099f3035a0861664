/*
 * Runs one claimable quest entry in a list. Init fills the title, description and rewards from the
 * quest definition found by StorageQuestId. Pop, SlideToManager and Dissolve fire animator
 * triggers. The callback passed to Pop is invoked on the first claim click only.
 */
using System;
using UnityEngine;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;
using Common.Helpers;

public class ClaimableAchievementElement : AchievementElement {

    Action<ClaimableAchievementElement> callback;

    [SerializeField]
    Animator anim;
    [SerializeField]
    UISprite backgroundSprite;

    bool isClaimed;

    public void Init(UserQuestDTO _questData, int depth) {
        questData = _questData;
        IQuest guide = QuestHelper.GetGrid(questData.StorageQuestId);
        titleLabel.text = guide.Name;
        descriptionLabel.text = guide.Description;
        InitRewards(guide.Reward);
        backgroundSprite.depth = depth;
    }

    public void Pop(Action<ClaimableAchievementElement> _callback) {
        callback = _callback;
        anim.SetTrigger("Pop");
        // Asks the surrounding table to re-layout 0.06 seconds after the Pop trigger fires.
        Invoke("RepositionGrid", .06f);
    }

    void RepositionGrid() {
        // The table is the component two levels above the cash reward label.
        cashRewardLabel.transform.parent.parent.GetComponent<UITable>().repositionNow = true;
    }

    void Claim() {
        if (callback != null) {
            callback(this);
        }
    }

    public void ClaimClicked() {
        // isClaimed makes repeat clicks do nothing. It is set even when no callback was given
        // through Pop.
        if (!isClaimed) {
            Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.POPULARITY);
            Claim();
            isClaimed = true;
        }
    }

    public void SlideToManager() {
        Invoke("RepositionGrid", .06f);
        anim.SetTrigger("Slide");
    }

    public void Dissolve() {
        // Detaching first takes the element out of its parent's hierarchy while the dissolve
        // animation plays.
        transform.parent = null;
        anim.SetTrigger("Dissolve");
    }

    public void Destroy() {
        Destroy(gameObject);
    }

    
}
