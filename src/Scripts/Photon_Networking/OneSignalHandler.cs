/*
 * Keeps one persistent OneSignal push-notification handler alive across scenes and tags the device
 * with the player's id. The first instance to run Start initializes OneSignal, registers the
 * notification-opened callback and requests the device ids; any later instance destroys itself.
 * SetUserId is static and tracks the last sent id in its own static field.
 */
using UnityEngine;

public class OneSignalHandler : MonoBehaviour
{
    static OneSignalHandler _instance;
    /// <summary>
    /// Starts at -1 so the first SetUserId call with any other id sends the tag.
    /// </summary>
    private static long previousSetUserID = -1;


    private void Start()
    {
        // Start runs per instance, so a duplicate handler, for example from reloading the scene
        // that holds it, removes its own object and the first one stays.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);

        OneSignal.UnityBuilder builder = OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID");
        
        if (staticHandleNotificationOpened == null)
        {
            staticHandleNotificationOpened = HandleNotificationOpened;
        }
        builder.HandleNotificationOpened(staticHandleNotificationOpened);
        
        builder.EndInit();

        OneSignal.IdsAvailable(HandleIdsAvailable);
    }

    public static void SetUserId(long userId)
    {
        // The tag is sent only when the id changes; calling again with 42 right after 42 does
        // nothing.
        if (previousSetUserID != userId)
        {
            OneSignal.SendTag("UserId", userId.ToString());
            previousSetUserID = userId;
        }
    }

    void HandleIdsAvailable(string id, string token)
    {
        Obravel.Logger.Log.e("[OneSignalHandler] User ID - " + id + " " + token);
    }

    void OneSignal_subscriptionObserver(OSSubscriptionStateChanges stateChanges)
    {
        Obravel.Logger.Log.e("stateChanges: " + stateChanges);
        Obravel.Logger.Log.e("stateChanges.to.userId: " + stateChanges.to.userId);
        Obravel.Logger.Log.e("stateChanges.to.subscribed: " + stateChanges.to.subscribed);
    }

    private static OneSignal.NotificationOpened staticHandleNotificationOpened;

    // Gets called when the player opens the notification.
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

}
