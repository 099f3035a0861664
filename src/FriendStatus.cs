using Common.Enums;

// FriendRelationDTO.Status values the friends screen sorts by (see FriendStatusType).
public enum FriendStatus : byte
{
    Pending = FriendStatusType.ReguestTo,
    Accepted = FriendStatusType.Accepted
}
