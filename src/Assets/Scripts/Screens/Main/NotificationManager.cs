/*
 * Keeps per-type notification counts for main screen buttons and broadcasts them.
 * RefreshNotifications counts pending friend requests either from a server request or, inside the
 * throttle window, from the gym's cached relations; HandleFriends then recounts achievements and
 * news and raises OnGotNotifications followed by OnRefreshNotifications. The count dictionary is
 * created on first access and each type is overwritten on every recount.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Common.Types;
using Common.Operations.DataTransferObjects;

/// <summary>
/// Singleton. Notification manager for main screen buttons.
/// </summary>
public class NotificationManager : Singleton<NotificationManager>
{
    public delegate void GetNotificationCallback(Dictionary<NotificationTypes, int> notifications);
    public event GetNotificationCallback OnGotNotifications;

    public delegate void RefreshNotificationCallback();
    public event RefreshNotificationCallback OnRefreshNotifications;

    private List<object> loadedPending;

	private Dictionary<NotificationTypes, int> _notifications;
	private Dictionary<NotificationTypes, int> Notifications
	{
		get
		{
			if (_notifications == null)
			{
				_notifications = new Dictionary<NotificationTypes, int>();
			}

			return _notifications;
		}
	}

    /// <summary>
    /// Seconds that must pass since the last successful friends response before an unforced request
    /// is sent.
    /// </summary>
    private float RefreshFriendsInterval = 20f;
    private bool friendsDone = false;
    /// <summary>
    /// Grows by frame time in Update and is reset to 0 only when a friends response arrives, so
    /// after a failed request the next call sends again.
    /// </summary>
    private float CurrentRefreshFriendsInterval = 0f;

    /// <summary>
    /// Refresh notifications and notify subscribers
    /// </summary>
    /// <param name="force">Forces to force update notifications, whether they were notified not long ago.</param>
    public void RefreshNotifications(bool force = false)
    {
        friendsDone = false;

        CheckFriendRequests(force);
    }

    public int GetAmountFromType(NotificationTypes type)
    {
        int amount = 0;

        // TryGetValue leaves 0 for a type not counted yet.
        Notifications.TryGetValue(type, out amount);

        return amount;
    }

    /// <summary>
    /// Checks friend requests
    /// </summary>
    public void CheckFriendRequests(bool force)
    {
        // Example: with the timer at 12.5 and force false, cached relations are recounted at once;
        // at 21 a request goes out and counting waits for its response.
        if (CurrentRefreshFriendsInterval > RefreshFriendsInterval || force)
        {
            CustomNetwork.Operations.FriendsOp.SendRequest(
                response =>
                {
                    Singleton<GymManager>.Instance.Gym.RefreshFriendRelations(response.GetList());
                    HandleFriends(Singleton<GymManager>.Instance.Gym.FriendsRelations);
                    CurrentRefreshFriendsInterval = 0f;
                }, new FriendsRequest(AccountState.User.Id),
                (errorCode) =>
                {
                    // On error only logs are written; counts stay as they were and no event is
                    // raised for this refresh.
                    OperationErrorHandler.OnlyWriteLogs(errorCode);
                }, null);
        }
        else
        {
            HandleFriends(Singleton<GymManager>.Instance.Gym.FriendsRelations);
        }
    }

    private void HandleFriends(IEnumerable<FriendRelationDTO> friends)
    {
        int pending = 0;

        foreach (var friend in friends)
        {
            // Only relations whose status equals Pending are counted.
            if (friend.Status == (short)FriendStatus.Pending)
            {
                pending++;
            }
        }

        if (Notifications.ContainsKey(NotificationTypes.FRIENDS))
        {
            Notifications[NotificationTypes.FRIENDS] = pending;
        }
        else
        {
            Notifications.Add(NotificationTypes.FRIENDS, pending);
        }

        friendsDone = true;

        CheckAchievements();
        CheckNews();

        if (OnGotNotifications != null)
        {
            OnGotNotifications(Notifications);
        }

        if (OnRefreshNotifications != null)
        {
            OnRefreshNotifications();
        }
    }

	/// <summary>
	/// Recounts achievements alone and raises only OnGotNotifications; friends and news counts keep
	/// their last values and OnRefreshNotifications is not raised.
	/// </summary>
	public void UpdateNotifications()
	{
		CheckAchievements();

		if (OnGotNotifications != null)
		{
			OnGotNotifications(Notifications);
		}
	}

	private void CheckAchievements()
	{
		int amount = Singleton<AchievementManager>.Instance.GetAmountOfUnseenQuests();

		if (Notifications.ContainsKey(NotificationTypes.ACHIEVEMENTS))
		{
			Notifications[NotificationTypes.ACHIEVEMENTS] = amount;
		}
		else
		{
			Notifications.Add(NotificationTypes.ACHIEVEMENTS, amount);
		}
	}

	private void CheckNews()
	{
		int amount = Singleton<NewsManager>.Instance.GetAmountOfUnseenNews();

		if (Notifications.ContainsKey(NotificationTypes.NEWS))
		{
			Notifications[NotificationTypes.NEWS] = amount;
		}
		else
		{
			Notifications.Add(NotificationTypes.NEWS, amount);
		}
	}

    void Update()
    {
        CurrentRefreshFriendsInterval += Time.deltaTime;
    }
}
