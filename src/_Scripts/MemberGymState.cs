// What a gym member is doing.
public enum MemberGymState
{
    walking
}
