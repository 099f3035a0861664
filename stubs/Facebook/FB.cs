// Stand-in for the Facebook SDK for Unity (no Facebook here): logs in as the Facebook user the game server stand-in's data names; every other request answers "cancelled".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public class AccessToken
    {
        internal AccessToken(string tokenString)
        {
            TokenString = tokenString;
            ExpirationTime = DateTime.UtcNow.AddDays(60);
        }

        public string TokenString { get; private set; }
        public DateTime ExpirationTime { get; private set; }
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IAccessTokenRefreshResult : IResult { AccessToken AccessToken { get; } }
    public interface IShareResult : IResult { }
    public interface IAppInviteResult : IResult { }

    class CancelledResult : IGraphResult, ILoginResult, IAccessTokenRefreshResult, IShareResult, IAppInviteResult
    {
        public string Error { get { return null; } }
        public IDictionary<string, object> ResultDictionary { get { return null; } }
        public string RawResult { get { return null; } }
        public bool Cancelled { get { return true; } }
        public Texture2D Texture { get { return null; } }
        public AccessToken AccessToken { get { return null; } }
    }

    // A login: the user's id and token, or the error when there is no user to log in as.
    class LoginResult : ILoginResult
    {
        public LoginResult(string userId)
        {
            if (userId == null)
            {
                Error = "No Facebook user";
                return;
            }
            AccessToken = new AccessToken(userId + "-token");
            ResultDictionary = new Dictionary<string, object> { { "user_id", userId }, { "access_token", AccessToken.TokenString } };
            RawResult = "{\"user_id\":\"" + userId + "\",\"access_token\":\"" + AccessToken.TokenString + "\"}";
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get { return false; } }
        public AccessToken AccessToken { get; private set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        // The Facebook user here: the first "fb-" login id of the game server stand-in's accounts (GetAccountInfoResponse), or none.
        static string DataUser()
        {
            string file = Path.Combine(Environment.GetEnvironmentVariable("MMA_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "GameServerData"), "player.json");
            var accounts = File.Exists(file) ? JObject.Parse(File.ReadAllText(file))["GetAccountInfoResponse"] as JObject : null;
            return accounts == null ? null : accounts.Properties().Select(p => p.Name).FirstOrDefault(name => name.StartsWith("fb-"));
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        /// <summary>
        /// Does nothing here, whereas the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        /// <summary>
        /// The permissions are ignored and no login dialog appears. The result comes from the data
        /// file alone, unlike the SDK, which asks the user to log in.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var result = new LoginResult(DataUser());
            IsLoggedIn = result.Error == null;
            if (callback != null) callback(result);
        }

        /// <summary>
        /// Only clears the flag here.
        /// </summary>
        public static void LogOut() { IsLoggedIn = false; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            if (callback != null) callback(new CancelledResult());
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "",
            Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            if (callback != null) callback(new CancelledResult());
        }

        /// <summary>
        /// Nothing is recorded here, whereas the SDK sends the event to Facebook's analytics.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }

        /// <summary>
        /// Nothing is recorded here, whereas the SDK logs the purchase to Facebook's analytics.
        /// </summary>
        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) { }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                if (callback != null) callback(new CancelledResult());
            }

            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                if (callback != null) callback(new CancelledResult());
            }
        }
    }
}
