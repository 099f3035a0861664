using Assets.Scripts.User;
using Common.Enums;
using Common.Types;
using Common.Models.StorageModels.GridStorageItems;

namespace Common.Enums
{      
    /// <summary>
    /// Represents the type of quest action.
    /// </summary>
    public enum QuestAction : byte
    {
        /// <summary>
        /// None action.
        /// </summary>
        None = 0,
        /// <summary>
        /// Recruit fighter action.
        /// </summary>
        RecruitFigher = 1,
        /// <summary>
        /// Place item into gym.
        /// </summary>
        PlaceItem = 2,
        /// <summary>
        /// Purchase item.
        /// </summary>
        BuyItem = 3,
        /// <summary>
        /// Recruit trainer to gym.
        /// </summary>
        RecruitTrainer = 4,
        /// <summary>
        /// Send fighter to train.
        /// </summary>
        TrainFighter = 5,
        /// <summary>
        /// Win fight.
        /// </summary>
        WinFight = 6,
        /// <summary>
        /// Welcome back action.
        /// </summary>
        WelcomeBack = 7,
        /// <summary>
        /// Recruit free trainer.
        /// </summary>
        RecruitFreeTrainer = 8,
        /// <summary>
        /// Receive free item.
        /// </summary>
        BuyFreeItem = 9,
        /// <summary>
        /// Build Gym by free.
        /// </summary>
        BuyGym = 10,
        /// <summary>
        /// Receive popularity from home screen.
        /// </summary>
        CollectPopularity = 11,
        /// <summary>
        /// Recriut free trainees from home screen action.
        /// </summary>
        CollectMembers = 12,
        /// <summary>
        /// Add new friend.
        /// </summary>
        AddFriend = 13,
        /// <summary>
        /// Return Hot Streak
        /// </summary>
        ReturnHotStreak = 14,
        /// <summary>
        /// Will be used for the exceptional direct quest id support for the slot 0.
        /// </summary>
        VisitAchievments = 250
    }

    /// <summary>
    /// Defines the quest action with items.
    /// </summary>
    public enum QuestActionWithItems : byte
    {
        /// <summary>
        /// None action.
        /// </summary>
        None = 0,
        /// <summary>
        /// The collect item.
        /// 
        /// <remarks>Take the number of items to complete the tasks.</remarks>
        /// </summary>
        Collect = 1,
        /// <summary>
        /// The spend item.
        /// 
        /// <remarks>Go to localy save last usage of item and new item take them to compare.</remarks>
        /// </summary>
        Spend = 2
    }

    /// <summary>
    /// Defines the quest type.
    /// </summary>
    public enum QuestType : byte
    {
        /// <summary>
        /// None type.
        /// </summary>
        None = 0,
        /// <summary>
        /// One time type.
        /// </summary>
        OneTime = 1,
        /// <summary>
        /// Achievement type.
        /// </summary>
        Achivement = 2,
        /// <summary>
        /// Daily type.
        /// </summary>
        Daily = 3
    }

    /// <summary>
    /// Defines the quest status.
    /// </summary>
    public enum QuestStatus : byte
    {
        // order is important.

        /// <summary>
        /// In progress status.
        /// <remarks>Not starting point.</remarks>
        /// </summary>
        InProgress = 1,
        /// <summary>
        /// Complete status.
        /// <remarks>Requires to be claimed.</remarks>
        /// </summary>
        Complete = 2,
        /// <summary>
        /// Rewarded status.
        /// <remarks>Not starting point</remarks>
        /// </summary>
        Rewarded = 3
    }
}
