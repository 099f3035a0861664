/*
 * Adapts Google Sign-In to the ICredential interface so the game can authenticate with a Google ID
 * token. Init builds one sign-in configuration and installs it globally. Login (interactive) and
 * RegenerateToken (silent) store a callback, reapply that configuration and start a sign-in task.
 * The task is routed to OnAuthenticationFinished, which fills Token, LoginId and IsLoggedIn,
 * reports the outcome and clears the callback. Because the callback lives in one shared field,
 * only one sign-in should be pending at a time: a second call replaces the first caller's
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Types;
using Google;
using Obravel.Logger;
using UnityEngine;


public class GoogleCredential : ICredential
{
    private bool isInited;
    private GoogleSignIn defaultInstance;
    GoogleSignInConfiguration configuration;
    /// <summary>
    /// Holds the caller's result handler for the pending sign-in; OnAuthenticationFinished calls it
    /// once and then sets it back to null.
    /// </summary>
    private System.Action<bool> AuthFinishedCallback;  

     public GoogleCredential()
    {
 

    }

    public AuthData Auth
    {
        // Builds a fresh AuthData on every read, so it reflects whatever LoginId and Token the
        // last successful sign-in stored, or nulls before any.
        get { return new AuthData(LoginInfoKind, LocalUserData.DeviceToken, LoginId, Token, "empty"); }
    }
    
    public LoginInfoKind LoginInfoKind
    {
        get { return LoginInfoKind.GooglePlay; }
    }

    private GoogleSignIn DefaultInstance
    {
        get
        {
            // Caches the SDK singleton on first use; if Init has not run yet, it runs with no
            // callback so the global configuration is set before the instance is fetched.
            if (defaultInstance == null)
            {
                if (!isInited || configuration == null)
                {
                    Init(null);
                }
               
                defaultInstance = GoogleSignIn.DefaultInstance;
                return defaultInstance;
            } else 
                return defaultInstance;
        }
    }

    public void RegenerateToken(System.Action<bool> onGetToken)
    {
        AuthFinishedCallback = onGetToken;

        // Init must have run first, because configuration is read here before DefaultInstance
        // could lazily initialize it.
        GoogleSignIn.Configuration = configuration;
        GoogleSignIn.Configuration.UseGameSignIn = false;
        GoogleSignIn.Configuration.RequestIdToken = true;

        Log.w("[GoogleCredential] Regenerate Token");
        // Silent sign-in reuses the previously signed-in account without UI, giving a fresh ID
        // token.
        DefaultInstance.SignInSilently()
            .ContinueWith(OnAuthenticationFinished); 
    }

    public string LoginId { get; private set; }
    public string Token { get; private set; }
    public bool IsLoggedIn { get; private set; }

    public bool IsAvailable
    {
        get { return true; }
    }

    public void Init(Action onInit)
    {
        configuration = new GoogleSignInConfiguration
        {
            WebClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com",
            RequestIdToken = true
        };
        GoogleSignIn.Configuration = configuration;
        isInited = true;
        if (onInit != null)
            onInit();
    }


    public void Login(Action<bool> onLogin)
    {
        GoogleSignIn.Configuration = configuration;
        GoogleSignIn.Configuration.UseGameSignIn = false;
        GoogleSignIn.Configuration.RequestIdToken = true;

        Log.w("[GoogleCredential] Calling SignIn");

        AuthFinishedCallback = onLogin;

        // Interactive sign-in may show account selection UI; the outcome arrives asynchronously
        // through OnAuthenticationFinished.
        DefaultInstance.SignIn().ContinueWith(OnAuthenticationFinished);
    }

    public void Logout()
    {
        OnSignOut();
    }

    public void OnSignOut()
    {
        Log.e("[GoogleCredential] Calling SignOut");

        // Logged-in state is cleared locally before the SDK sign-out call, so GetUserName will
        // trigger a new Login afterwards.
        IsLoggedIn = false;
        DefaultInstance.SignOut();
    }

    public void OnDisconnect()
    {
        Log.e("[GoogleCredential] Calling Disconnect");

        DefaultInstance.Disconnect();
    }

    internal void OnAuthenticationFinished(Task<GoogleSignInUser> task)
    {
        if (task.IsFaulted)
        {
            // Only the first inner exception is logged.
            using (IEnumerator<Exception> enumerator =
                task.Exception.InnerExceptions.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    GoogleSignIn.SignInException error = (GoogleSignIn.SignInException)enumerator.Current;
                    Log.e("[GoogleCredential] Got Error: " + error.Status + " " + error.Message);
                }
                else
                {
                    Log.e("[GoogleCredential] Got Unexpected Exception?!?" + task.Exception);
                }
            }
            // On failure paths the callback runs before IsLoggedIn is cleared.
            if (AuthFinishedCallback != null)
                AuthFinishedCallback(false);
            IsLoggedIn = false;

        }
        else if (task.IsCanceled)
        {
            Log.e("[GoogleCredential] Canceled");
            if (AuthFinishedCallback != null)
                AuthFinishedCallback(false);
            IsLoggedIn = false;
        }
        else
        {
            Token = task.Result.IdToken;
            LoginId = task.Result.UserId;

            // A completed task still counts as failure when either the ID token or the user id is
            // missing, for example if the token was not granted.
            if (string.IsNullOrEmpty(Token) || string.IsNullOrEmpty(LoginId))
            {
                if (AuthFinishedCallback != null)
                    AuthFinishedCallback(false);
                IsLoggedIn = false;
                Log.e("[GoogleCredential] Fail no token or login id");
            }
            else
            {
                // Set before the callback so the handler already sees IsLoggedIn as true.
                IsLoggedIn = true;
                if (AuthFinishedCallback != null)
                    AuthFinishedCallback(true);
                Log.e("[GoogleCredential] Succeed - " + Auth);
            }
        }
        AuthFinishedCallback = null;     
    }



    public void GetUserFriendList(Action<Dictionary<string, string>> actionFriends)
    {
        Log.e("[GoogleCredential] GetUserFriendList not use for this");
    }

    public void GetUserName(Action<string> actionName)
    {
        Log.e("[GoogleCredential] get UserName");
        if (IsLoggedIn)
        {
            // The name comes from Unity's Social local user, not from the Google sign-in result.
            actionName(UnityEngine.Social.Active.localUser.userName);
        }
        else
        {
            // Signs in first and retries once it succeeds; if the sign-in fails, actionName is
            // never called.
            Login((bool b) =>
             {
                 if (b)
                     GetUserName(actionName);
             });
        }
    }

    public void GetUserPicture(Action<Texture> actionTexture)
    {
        Log.e("[GoogleCredential] GetUserPicture not use for this");
    }

    public void Invite(Action<bool> inviteAction)
    {
        Log.e("[GoogleCredential] Invite not use for this");
    }

    public void Share(Action<bool> shareAction)
    {
        Log.e("[GoogleCredential] Share not use for this");
    }
}
