/*
 * Friend status bit flags; each combined value adds Reguest to a direction bit.
 */
using System;
using Common.Enums;

namespace Common.Enums
{
    [Flags]
    public enum FriendStatusType
    {
        Reguest = 2,
        From = 4,
        To = 8,
        Accepted = 16,
        Declined = 32,
        /// <summary>
        /// Reguest 2 plus From 4 gives 6.
        /// </summary>
        ReguestFrom = Reguest + From,
        ReguestTo = Reguest + To
    }
}
