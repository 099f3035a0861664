/// <summary>
/// Notification groups and types, both numbered from zero, so ROSTER and NONE are defaults.
/// </summary>
[System.Serializable]
public enum NotificationGroups
{
    ROSTER,
    FIGHT,
    SHOP,
    SOCIAL,
    MANAGER
};

 public enum NotificationTypes { NONE, ROSTER, FIGHT, SHOP, FRIENDS, CHAT, NEWS, ACHIEVEMENTS};
