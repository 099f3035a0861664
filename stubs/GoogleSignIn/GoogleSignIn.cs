// Stand-in for the Google Sign-In plugin for Unity (no Google here): signs in as the Google user the game server stand-in's data names; with none, a sign-in ends as cancelled.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Google
{
    public class GoogleSignInConfiguration
    {
        public string WebClientId;
        public bool UseGameSignIn;
        public bool RequestIdToken;
    }

    public class GoogleSignInUser
    {
        internal GoogleSignInUser(string userId)
        {
            UserId = userId;
            IdToken = userId + "-token";
        }

        public string IdToken { get; private set; }
        public string UserId { get; private set; }
    }

    public class GoogleSignIn
    {
        public enum SignInStatus { Canceled }

        public class SignInException : Exception
        {
            public SignInException(SignInStatus status) : base("Sign-in " + status) { Status = status; }

            public SignInStatus Status { get; private set; }
        }

        static readonly GoogleSignIn defaultInstance = new GoogleSignIn();

        GoogleSignInUser signedIn;

        public static GoogleSignIn DefaultInstance { get { return defaultInstance; } }

        public static GoogleSignInConfiguration Configuration { get; set; }

        public Task<GoogleSignInUser> SignIn()
        {
            string userId = DataUser();
            signedIn = userId == null ? null : new GoogleSignInUser(userId);
            return SignInSilently();
        }

        // Only the user signed in before signs in again without asking.
        public Task<GoogleSignInUser> SignInSilently()
        {
            return signedIn != null ? Task.FromResult(signedIn) : Cancelled();
        }

        public void SignOut() { signedIn = null; }

        public void Disconnect() { signedIn = null; }

        static Task<GoogleSignInUser> Cancelled()
        {
            return Task.FromException<GoogleSignInUser>(new SignInException(SignInStatus.Canceled));
        }

        // The Google user here: the first "gp-" login id of the game server stand-in's accounts (GetAccountInfoResponse), or none.
        static string DataUser()
        {
            string file = Path.Combine(Environment.GetEnvironmentVariable("MMA_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "GameServerData"), "player.json");
            var accounts = File.Exists(file) ? JObject.Parse(File.ReadAllText(file))["GetAccountInfoResponse"] as JObject : null;
            return accounts == null ? null : accounts.Properties().Select(p => p.Name).FirstOrDefault(name => name.StartsWith("gp-"));
        }
    }
}
