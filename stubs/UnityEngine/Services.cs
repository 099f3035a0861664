// Stand-in for the Unity engine's services: Social (no platform user), Analytics (events written to the log), Handheld.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { string userName { get; } }
	public interface ILocalUser : IUserProfile { }
	public interface ISocialPlatform { ILocalUser localUser { get; } }
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public string userName => "Lerpz";
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok = 0 }
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }
		/// <summary>
		/// In this stub the event is only written to the log and Ok is always returned, where Unity
		/// Analytics sends it to its service and can report other results.
		/// </summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("[Analytics] " + customEventName + (eventData == null ? "" : " " + string.Join(", ", System.Linq.Enumerable.Select(eventData, kv => kv.Key + "=" + kv.Value))));
			return AnalyticsResult.Ok;
		}
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Debug.Log("[Analytics] transaction " + productId + " " + amount + " " + currency);
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color { get; set; } = Color.white; }
}
