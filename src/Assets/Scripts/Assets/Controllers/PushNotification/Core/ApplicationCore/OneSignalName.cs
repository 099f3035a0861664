/// <summary>
/// Three permission states with implicit values 0, 1 and 2 in declared order.
/// </summary>
public enum OSNotificationPermission {
   NotDetermined,
   Denied,
   Authorized
}
