// Stand-in for the OneSignal push SDK (no push service here): builds, initialises and records nothing.
public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void IdsAvailableCallback(string playerID, string pushToken);

    public class UnityBuilder
    {
        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate) { return this; }
        public void EndInit() { }
    }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null) { return new UnityBuilder(); }

    /// <summary>
    /// Never calls the callback, unlike OneSignal, which passes it the player ID and push token.
    /// </summary>
    public static void IdsAvailable(IdsAvailableCallback inIdsAvailableDelegate) { }

    public static void SendTag(string tagName, string tagValue) { }
}

public class OSNotificationOpenedResult { }

public class OSSubscriptionState
{
    public bool subscribed;
    public string userId;
}

public class OSSubscriptionStateChanges
{
    public OSSubscriptionState to;
}
