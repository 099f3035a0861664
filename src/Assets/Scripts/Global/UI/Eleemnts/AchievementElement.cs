/*
 * Fills one reusable list row with a quest. UpdateData takes a UserQuestDTO, looks up the quest
 * definition, and switches the row between three layouts: open (progress, rewards, optional
 * navigate button), completed (green full bar, claim group) and collected (completion date). Init
 * must be called first so TryClaim can pass its callback to the AchievementPopper it spawns.
 * ActivateNavigation resolves the quest's action from storage and hands its navigation id and
 * values to NavigationQuestsManager before opening the main screen.
 */
using UnityEngine;
using System;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;
using System.Linq;
using Common.Helpers;
using Common.Models.StorageModels;
using Common.Enums;
using Common.Types;
using P = Obravel.Common.PossessionClass;
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Operations;
using Common.Operations;
using I2.Loc;
using Obravel.Storage;
using Obravel.Logger;

public class AchievementElement : LoopBaseItem {

    //--SerializeField--
    [SerializeField]
    private GameObject popperPrefab;
    [SerializeField]
    private GameObject progressBarPrefab;
    [SerializeField]
    private GameObject barAnchor;
    [SerializeField]
    private UISprite background;
    [SerializeField]
    private UISprite calendar;

    [SerializeField]
    protected UILabel titleLabel;
    [SerializeField]
    protected UILabel descriptionLabel;
    [SerializeField]
    private UILabel progressLabel;
    [SerializeField]
    private UILabel dateLabel;
    [SerializeField]
    protected GameObject rewardsGroup;
    [SerializeField]
    private GameObject completedGroup;
    [SerializeField]
    private GameObject claimableGroup;
    [SerializeField]
    protected UILabel cashRewardLabel;
    [SerializeField]
    protected UILabel prestigeRewardLabel;
    [SerializeField]
    protected UILabel creditsRewardLabel;
    [SerializeField]
    protected UILabel itemRewardLabel;
    [SerializeField]
    protected UILabel staffRewardLabel;
    [SerializeField]
    private AnimatedButton navigateButton;
    [SerializeField]
    private UITable table;

    //--Private--
    private SkillsProgressBar progressBar;
    /// <summary>
    /// Stored by Init and handed to the popper on claim; it stays null if Init was never called.
    /// </summary>
    private Action<ClaimableAchievementElement> AchievmentClaimCallback;

    // data
    public UserQuestDTO questData { get; protected set; }

    public void Init(Action<ClaimableAchievementElement> AchievmentClaimCallback) {
        this.AchievmentClaimCallback = AchievmentClaimCallback;
    }

    /// <summary>
    /// Runs each time the row is rebound, so it resets the groups it shows conditionally before the
    /// status switch.
    /// </summary>
    public override void UpdateData(object updateData) {

        // Replays the fade-in from its start on every rebind.
        GetComponent<TweenAlpha>().ResetToBeginning();
        GetComponent<TweenAlpha>().PlayForward();


        // The payload must be a UserQuestDTO; anything else throws InvalidCastException.
        questData = (UserQuestDTO)updateData;
        var quest = QuestHelper.GetGrid(questData.StorageQuestId);
        QuestGRSI storagequest = null ;

        // storagequest stays null when the id is missing from the grid. Only the open case reads
        // it, for the navigate button.
        var gridStorage = Storage.GetGrid<QuestGSI>();
        if (gridStorage.Keys.Contains(questData.StorageQuestId))
            storagequest = gridStorage.Get(questData.StorageQuestId);
    
        
        // Returning here leaves questData updated and the fade playing, but the labels keep the
        // previous quest's content.
        if (quest == null)
            return;
        

        if (quest.Type == QuestType.Daily) {
            calendar.enabled = true;
            background.spriteName = "semiRoundPanelBlueGray";
		} else {
            calendar.enabled = false;
            background.spriteName = "roundedPanelBrown";
        }

        // The progress bar is created once per row and reused on later rebinds.
        if (progressBar == null) {
            progressBar = NGUITools.AddChild(barAnchor, progressBarPrefab).GetComponent<SkillsProgressBar>();
            progressBar.SetCustomSize(419, 42);
        }
        
        titleLabel.text = quest.Name;
        descriptionLabel.text = quest.Description;
        // Defaults that the status cases override; a status matching no case keeps these.
        completedGroup.SetActive(false);
        navigateButton.gameObject.SetActive(false);

        switch (questData.QuestStatus) {
            case (byte)Common.Types.QuestStatus.Open: {
                    // 1f forces float division, so 3 of 10 actions gives 0.3 rather than integer
                    // 0.
                    progressBar.value = 1f * questData.Progress / quest.ActionCount;
                    progressLabel.text = questData.Progress + "/" + quest.ActionCount;
                    InitRewards(quest.Reward);
                    rewardsGroup.SetActive(true);
                    completedGroup.SetActive(false);
                    claimableGroup.SetActive(false);
                    progressBar.gameObject.SetActive(true);
                    progressLabel.gameObject.SetActive(true);


                    // The navigate button appears only for non-achievement quests whose action
                    // exists and has a nonzero NavigationId.
                    if (storagequest != null) {
                        if (storagequest.Type != QuestType.Achivement) {
                            var actions = Storage.GetGrid<QuestActionGSI>();
                            if (actions.Keys.Contains(storagequest.Action) && actions.Get(storagequest.Action).NavigationId != 0) {
                                navigateButton.gameObject.SetActive(true);
                            }
                        }
                    }

                    break;
                }
            case (byte)Common.Types.QuestStatus.Completed: {
                    progressBar.value = 1f;
                    progressLabel.text = ScriptLocalization.Game_Common.completed + "!";
                    rewardsGroup.SetActive(false);
                    claimableGroup.SetActive(true);
                    
                    progressBar.GetForeground().color = new Color32(5, 254, 58, 255);
                    progressBar.gameObject.SetActive(true);
                    progressLabel.gameObject.SetActive(true);
                    foreach (var widget in this.GetComponentsInChildren<UIWidget>())
                        widget.depth += 2;
                    break;
                }
            case (byte)Common.Types.QuestStatus.Collected: {
                    completedGroup.SetActive(true);
                    claimableGroup.SetActive(false);
                    // CompletedAt holds seconds, which the CustomDate helper converts to a date
                    // shown in short form.
                    dateLabel.text = Obravel.Common.CustomDate.DateTimeFromSeconds(questData.CompletedAt).ToShortDateString();
                    rewardsGroup.SetActive(false);
                    progressBar.gameObject.SetActive(false);
                    progressLabel.gameObject.SetActive(false);
                    break;
                }
        }


    }

    /// <summary>
    /// Only Cash, Credits and Prestige entries are applied; other ids, including item and staff
    /// rewards, are ignored here. Each label's parent shows only for a nonzero count, and a reward
    /// type absent from the array keeps its previous visibility.
    /// </summary>
    protected void InitRewards(ItemIdCount[] rewards) {
        foreach (var item in rewards) {
            switch (item.ItemId) {
                case P.Cash: {
                        cashRewardLabel.text =item.Count.ToString();
                        cashRewardLabel.transform.parent.gameObject.SetActive(item.Count != 0);
                        break;
                    }
                case P.Credits: {
                        creditsRewardLabel.text = item.Count.ToString();
                        creditsRewardLabel.transform.parent.gameObject.SetActive(item.Count != 0);
                        break;
                    }
                case P.Prestige: {
                        prestigeRewardLabel.text = item.Count.ToString();
                        prestigeRewardLabel.transform.parent.gameObject.SetActive(item.Count != 0);
                        break;
                    }
            }

        }

        // The table reposition runs 0.1 seconds later through Invoke, not within this call.
        if (table != null)
            Invoke("RepositionTable", 0.1f);


    }

    void RepositionTable() {
        table.Reposition();
    }

    public void TryClaim() {

        // Only status value 2 spawns the popper under the UI root; any other status shows the
        // cannot-claim message.
        if (questData.QuestStatus == 2) {

            AchievementPopper ap = NGUITools.AddChild(ScreensManager.Instance.UIRoot, popperPrefab).GetComponent<AchievementPopper>();
            ap.PopAchievement(questData, AchievmentClaimCallback);
        }
        else {
            PopupSystem.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.reward_cantClaim);
        }
    }

    public void ActivateNavigation() {
        var storageQuests = Storage.GetGrid<QuestGSI>();
        // Returns silently if the quest or, below, its action is missing from storage.
        if (!storageQuests.Keys.Contains(this.questData.StorageQuestId))
            return;

        var storageQuest = storageQuests.Get(this.questData.StorageQuestId);
        var navigationValues = storageQuest.NavigationValues;
        var questAction = storageQuest.Action;

        var storageActions = Storage.GetGrid<QuestActionGSI>();
        if (!storageActions.Keys.Contains(storageQuest.Action))
            return;

        var storageAction = storageActions.Get(storageQuest.Action);
        var navigationId = storageAction.NavigationId;

        // An empty values array is passed on as null, while a non-empty array is passed unchanged.
        if (navigationValues != null && navigationValues.Length == 0)
            navigationValues = null;

        NavigationQuestsManager.Instance.ActivateQuestNavigation(navigationId,questAction,navigationValues);
        ScreensManager.Instance.OpenMainScreen();
    }
}
