/*
 * Keeps the player's quest and achievement list in memory and answers UI queries about it.
 * SetQuests replaces the list, and UpdateQuests merges changes by StorageQuestId. After a merge,
 * and only while the main screen is showing, it refreshes notifications and raises
 * AchievementPingers. Queries filter the list by ID below 10000, by status and by IsQuest, which
 * tells quests from achievements using the static quest grids. GetShowableQuests also stores seen
 * flags in PlayerPrefs as a side effect. The class holds the latest daily reward data and a
 * one-shot flag for showing it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;
using Common.Helpers;
using Obravel.Storage;
using Common.Models.StorageModels;
using System;
using QuestStatus = Common.Types.QuestStatus;

public class AchievementManager : Singleton<AchievementManager>
{
    public delegate void AchievementPingerEventHandler();
    /// <summary>
    /// Raised by UpdateQuests only when the current screen is Main, so subscribers get no signal
    /// for updates that arrive while another screen is open.
    /// </summary>
    public event AchievementPingerEventHandler AchievementPingers;

    List<UserQuestDTO> userQuests = new List<UserQuestDTO>();
    public UserDailyRewardDTO daylyRewardsData { get; private set; }

    /// <summary>
    /// Sort rank used by CompareQuests: ReadyForConclusion 1, Started 2, Concluded 3. It is built
    /// on the first read of UserQuests.
    /// </summary>
    Dictionary<QuestStatus, int> sortOrder;
    public List<UserQuestDTO> UserQuests
    {
        get
        {
            if (sortOrder == null)
            {
                sortOrder = new Dictionary<QuestStatus, int>();
                sortOrder.Add(QuestStatus.ReadyForConclusion, 1);
                sortOrder.Add(QuestStatus.Started, 2);
                sortOrder.Add(QuestStatus.Concluded, 3);
            }
            // Sorts the backing list in place, so the order persists for every method that reads
            // userQuests directly. Every quest must have one of the three ranked statuses, because
            // CompareQuests indexes sortOrder without a check.
            userQuests.Sort(CompareQuests);
            return userQuests;
        }
    }

    /// <summary>
    /// Orders by status rank first. Within the same non-Started status, the later CompletedAt comes
    /// first. Between two Started quests, the higher Progress / ActionCount ratio comes first: 3 of
    /// 4 (0.75) sorts before 5 of 10 (0.5).
    /// </summary>
    private int CompareQuests(UserQuestDTO a, UserQuestDTO b)
    {
        int order = sortOrder[(QuestStatus) a.QuestStatus].CompareTo(sortOrder[(QuestStatus) b.QuestStatus]);
        if (order != 0)
        {
            return order;
        }
        if (a.QuestStatus != (byte) QuestStatus.Started)
        {
            order = b.CompletedAt.CompareTo(a.CompletedAt);
            return order;
        }
        if (b.QuestStatus == (byte) QuestStatus.Started)
        {
            float progressA = (float) a.Progress/(float) QuestHelper.GetGrid(a.StorageQuestId).ActionCount;
            order = (((float) b.Progress/(float) QuestHelper.GetGrid(b.StorageQuestId).ActionCount).CompareTo(progressA));
            return order;
        }
        return 1;
    }

    private List<UserQuestDTO> _localUserQuests;
    private List<UserQuestDTO> LocalUserQuests
    {
        get
        {
            if (_localUserQuests == null)
            {
                _localUserQuests = ProgressListFromDisk();
            }
            return _localUserQuests;
        }
    }

    private List<UserQuestDTO> ProgressListFromDisk()
    {
        List<UserQuestDTO> progressList = new List<UserQuestDTO>();
        foreach (var q in UserQuests)
        {
            UserQuestDTO localProgress = FakeStorage.ReadProgressFromDisk(q.StorageQuestId);
            if (localProgress != null)
                progressList.Add(localProgress);
        }
        return progressList;
    }

    public void SetQuests(IEnumerable<UserQuestDTO> quests)
    {
        // Clears and refills the existing list rather than replacing it, so a list returned
        // earlier by UserQuests stays the live one.
        userQuests.Clear();
        foreach (var quest in quests)
        {
            userQuests.Add(quest);
        }
    }

    public void UpdateQuests(IEnumerable<UserQuestDTO> quests)
    {
        foreach (var theQuest in quests)
        {
            // Matches on StorageQuestId: a known entry is updated in place and an unknown ID is
            // appended. Even a batch that repeats an ID leaves one entry per ID.
            var theLocalQuestUpdated = userQuests.Find
            (
                x => x.StorageQuestId.Equals(theQuest.StorageQuestId)
            );
            if (theLocalQuestUpdated != null)
                theLocalQuestUpdated.Update(theQuest);
            else
                userQuests.Add(theQuest);
        }

        // Notification refresh and the ping event happen only on the main screen. Updates received
        // elsewhere change the data without any signal.
        if (ScreensManager.Instance.CurrentScreen != null && ScreensManager.Instance.CurrentScreen.ScreenType == MMAScreen_Type.Main)
        {
            NotificationManager.Instance.UpdateNotifications();
            if (AchievementPingers != null)
                AchievementPingers();
        }
    }

    public List<UserQuestDTO> GetClaimableAchievements()
    {
        // IDs of 10000 and above are excluded, as in the other queries. Unlike GetShowableQuests
        // there is no IsQuest filter, so claimable quests come back as well as achievements.
        return userQuests.FindAll
        (
            x => x.StorageQuestId < 10000 &&
                 x.QuestStatus == (byte) QuestStatus.ReadyForConclusion
        );
    }

    public List<UserQuestDTO> GetShowableQuests()
    {
        List<UserQuestDTO> quests = userQuests.FindAll
        (
            x => x.StorageQuestId < 10000 &&
                 (x.QuestStatus == (byte) QuestStatus.ReadyForConclusion || x.QuestStatus == (byte) QuestStatus.Started) &&
                 IsQuest(x.StorageQuestId)
        );
        // Reading the showable list marks each returned quest as seen, which lowers the next
        // GetAmountOfUnseenQuests result.
        foreach (var q in quests)
        {
            MarkAsSeen(q.StorageQuestId);
        }
        return quests;
    }

    public List<UserQuestDTO> GetAllAchievements()
    {
        // Reads through the sorting property, so achievements come back in CompareQuests order.
        return UserQuests.FindAll((o) => o.StorageQuestId < 10000 && !IsQuest(o.StorageQuestId));
    }

    private Dictionary<short, bool> isItQuest;
    /// <summary>
    /// Builds the lookup once from both quest grids, with true for any type other than Achivement.
    /// Add throws if a key appears in both grids. IDs found in neither grid report false, so
    /// GetAllAchievements treats them as achievements.
    /// </summary>
    private bool IsQuest(short id)
    {
        if (isItQuest == null)
        {
            isItQuest = new Dictionary<short, bool>();
            foreach (var g in Storage.GetGrid<QuestGSI>().Values)
            {
                isItQuest.Add(g.Key, g.Value.Type != QuestType.Achivement);
            }
            foreach (var g in Storage.GetGrid<QuestItemsGSI>().Values)
            {
                isItQuest.Add(g.Key, g.Value.Type != QuestType.Achivement);
            }
        }

        bool isQuest;
        isItQuest.TryGetValue(id, out isQuest);
        return isQuest;
    }

    #region Unseen quests
    public int GetAmountOfUnseenQuests()
    {
        int count = 0;
        foreach (var uq in userQuests)
        {
            if (uq.QuestStatus == (byte) QuestStatus.Started && uq.IsStorageQuest && IsQuest(uq.StorageQuestId) && !IsMarkedAsSeen(uq.StorageQuestId))
                count++;
        }
        return count;
    }

    string seenQuestPrefix = "QuestIDmarkedAsSeen_";

    private bool IsMarkedAsSeen(short id)
    {
        // A missing key reads as 0, so a quest stays unseen until MarkAsSeen writes 1 under a key
        // such as QuestIDmarkedAsSeen_42.
        if (PlayerPrefs.GetInt(seenQuestPrefix + id) < 1)
            return false;
        return true;
    }

    private void MarkAsSeen(short id)
    {
        PlayerPrefs.SetInt(seenQuestPrefix + id, 1);
    }
    #endregion //Unseen quests

    #region Tour Quests
    /// <summary>
    /// Gathers navigation item IDs from started one-time quests in the quest grid whose Action
    /// matches. It returns null as soon as one matching quest has no navigation values, dropping
    /// IDs already gathered. An empty list means no quest matched.
    /// </summary>
    public List<short> GetProgressQuestItemIDs(QuestAction questAction)
    {
        var startedQuests = userQuests.FindAll
        (
            q => q.QuestStatus == (byte) QuestStatus.Started
        );
        List<short> navuesedItemIDs = new List<short>();
        foreach (var q in startedQuests)
        {
            if (q.IsStorageQuest)
            {
                var grid = Storage.GetGrid<QuestGSI>();
                if (!grid.Keys.Contains(q.StorageQuestId))
                {
                    continue;
                }
                var quest = grid.Get(q.StorageQuestId);
                if (quest.Type != QuestType.OneTime)
                {
                    continue;
                }
                if (questAction == quest.Action)
                {
                    if (quest.NavigationValues == null || quest.NavigationValues.Length == 0)
                    {
                        return null;
                    }
                    navuesedItemIDs.AddRange(quest.NavigationValues);
                }
            }
        }

        return navuesedItemIDs;
    }
    #endregion //Tour Quests

    #region Daily Rewards
    public void SetDaylyRewards(UserDailyRewardDTO daylyRewardsData)
    {
        this.daylyRewardsData = daylyRewardsData;
    }

    /// <summary>
    /// Set only by SetRewardsShown and not cleared by SetDaylyRewards, so rewards are offered at
    /// most once per manager instance.
    /// </summary>
    bool rewardsShown = false;
    public bool ShouldShowDaylyRewards()
    {
        return daylyRewardsData != null &&
               daylyRewardsData.CountableItems.Count > 0 &&
               !rewardsShown;
    }

    public void SetRewardsShown()
    {
        rewardsShown = true;
    }
    #endregion //Daily Rewards
}
