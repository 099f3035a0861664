// Stand-in for the Unity engine's services: Social (no platform user), Analytics (events written to the log), Handheld.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();
		public static SocialPlatforms.ILocalUser localUser => Active.localUser;
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { string userName { get; } string id { get; } }
	public interface ILocalUser : IUserProfile { bool authenticated { get; } void Authenticate(Action<bool> callback); }
	public interface ISocialPlatform { ILocalUser localUser { get; } }
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public string userName => "Lerpz";
		public string id => "0";
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) { authenticated = false; callback?.Invoke(false); }
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok = 0, NotInitialized = 1, AnalyticsDisabled = 2 }
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("[Analytics] " + customEventName + (eventData == null ? "" : " " + string.Join(", ", System.Linq.Enumerable.Select(eventData, kv => kv.Key + "=" + kv.Value))));
			return AnalyticsResult.Ok;
		}
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency) { return Transaction(productId, amount, currency, null, null); }
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Debug.Log("[Analytics] transaction " + productId + " " + amount + " " + currency);
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { public static EventSystem current { get; set; } }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color { get; set; } = Color.white; }
}
