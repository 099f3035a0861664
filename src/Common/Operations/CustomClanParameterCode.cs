/*
 * Clan operation parameter codes numbered implicitly from zero, so OperationState is 0 and
 * ClanRestrictionReason is 17.
 */
namespace Common.Operations
{
    public enum CustomClanParameterCode
    {
        /// <summary>
        /// Inserting a member above shifts every later code by one.
        /// </summary>
        OperationState,
        UserId,
        ManagerName,
        GymName,
        ClanId,
        ClanName,
        ClanApplication,
        ClanRank,
        ClanTributePoints,
        ClanList,
        ClanMemberList,
        ClanMemberRestrictionList,
        ClanLeader,
        ClanLeaderId,
        ClanRestricterId,
        ClanRestrictionTime,
        ClanRestrictionReleaseTime,
        ClanRestrictionReason
    }
}
