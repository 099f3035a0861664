namespace Common.Enums
{
    /// <summary>
    /// Defines how users can join a clan.
    /// </summary>
    public enum ClanJoinType
    {
        Opened = 0,
        Restricted = 1,
        Closed = 2
    }

    /// <summary>
    /// Rank of a clan member.
    /// </summary>
    public enum ClanMemberRankType
    {
        Regular = 0,
        Elder = 1,
        Manager = 2,
        Leader = 3
    }

    /// <summary>
    /// Change of a clan member rank.
    /// </summary>
    public enum ClanMemberRankUpdateState
    {
        Promote = 0,
        Demote = 1
    }

    /// <summary>
    /// Request state of a clan member restriction.
    /// </summary>
    public enum ClanMemberRestrictionRequestState
    {
        Create = 0,
        Destroy = 1
    }

    /// <summary>
    /// State of a clan join request.
    /// </summary>
    public enum ClanRequestState
    {
        RequestToJoin = 0,
        AcceptRequest = 1,
        DeclineRequest = 2
    }
}
