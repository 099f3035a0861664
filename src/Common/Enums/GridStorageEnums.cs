#region


#endregion

namespace Common.Enums
{
    /// <summary>
    /// Represents the reward type in database.
    /// </summary>
    public enum RewardType : byte
    {
        /// <summary>
        /// Gym weekly attendance
        /// </summary>
        GymWeeklyAttendance = 0,
        /// <summary>
        /// Clan chest 
        /// </summary>
        ClanChest = 1
    }
}
