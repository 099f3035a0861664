// Stand-in for the Google Sign-In plugin for Unity (no Google here): every sign-in ends as cancelled.
using System;
using System.Threading.Tasks;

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

        public static GoogleSignIn DefaultInstance { get { return defaultInstance; } }

        public static GoogleSignInConfiguration Configuration { get; set; }

        public Task<GoogleSignInUser> SignIn() { return Cancelled(); }

        public Task<GoogleSignInUser> SignInSilently() { return Cancelled(); }

        public void SignOut() { }

        public void Disconnect() { }

        static Task<GoogleSignInUser> Cancelled()
        {
            return Task.FromException<GoogleSignInUser>(new SignInException(SignInStatus.Canceled));
        }
    }
}
