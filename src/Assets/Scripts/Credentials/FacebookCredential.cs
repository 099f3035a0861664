/*
 * Wraps the Facebook Unity SDK behind ICredential. Init starts or reuses the SDK and, when a
 * session exists, refreshes its access token. Login either reuses a stored session or asks for
 * read permissions and then parses the result. The access token and user id are persisted in
 * PlayerPrefs, so they survive restarts and are read back on every property access. Pending
 * callbacks for Init and Login are kept in fields because the SDK answers asynchronously in
 * InitCallback, HandleResult and GetUserInfo. The other methods issue Graph API or dialog calls
 * and report their outcome through the caller's callback.
 */
using System;
using System.Collections.Generic;
using Common.Types;
using Facebook.Unity;
using Obravel.Logger;
using UnityEngine;

public class FacebookCredential : ICredential
{
    /// <summary>
    /// Saved by Init so that InitCallback can report completion after the SDK's asynchronous setup
    /// and token refresh.
    /// </summary>
    private System.Action _onOnit;
    /// <summary>
    /// Saved by Login and called later from HandleResult or GetUserInfo, once for each login
    /// attempt that reaches the SDK.
    /// </summary>
    private Action<bool> _onLogin;

    private const string gameURLString = "https://fb.me/APP_LINK_ID";
    private const string gameImagePreviewString =
        "https://images.example/game-preview.png";

    static HideUnityDelegate asd;

    public FacebookCredential()
    {
    }

    public LoginInfoKind LoginInfoKind
    {
        get { return LoginInfoKind.Facebook; }
    }

    public bool IsLoggedIn
    {
        get { return FB.IsLoggedIn; }
    }

    public bool IsAvailable
    {
        get { return FB.IsInitialized; }
    }

    public void RegenerateToken(Action<bool> onGetToken)
    {
        Log.e("[FacebookCredential] No need to refresh token");
        if (onGetToken != null)
            onGetToken(true);
    }

    /// <summary>
    /// Stored under a PlayerPrefs key, so the value persists across sessions; before any login it
    /// reads as an empty string.
    /// </summary>
    public string Token
    {
        get { return PlayerPrefs.GetString("FacebookAccess"); }
        private set { PlayerPrefs.SetString("FacebookAccess", value); }
    }

    /// <summary>
    /// Persisted like Token; Login treats an empty value as meaning there is no usable session.
    /// </summary>
    public string LoginId
    {
        get { return PlayerPrefs.GetString("Fb_LoginId", string.Empty); }
        private set { PlayerPrefs.SetString("Fb_LoginId", value); }
    }

    public Common.Types.AuthData Auth
    {
        // Built anew on each read from the persisted id and token, so it reflects the latest login
        // or refresh.
        get { return new Common.Types.AuthData(LoginInfoKind, LocalUserData.DeviceToken, LoginId, Token, "empty"); }
    }

    public void Init(Action onInit)
    {
        _onOnit = onInit;

        // If the SDK is not yet initialized, completion is deferred to InitCallback; otherwise the
        // app activation is logged and onInit runs at once.
        if (!FB.IsInitialized)
        {
            // The second delegate only logs when the SDK hides or shows Unity; it does not pause
            // anything.
            FB.Init(InitCallback, (shown) =>
            {
                Log.i("[FacebookCredential] Facebook OnHideUnity  {0}", shown);
            }, null);
        }
        else
        {
            FB.ActivateApp();
            if (_onOnit != null)
                _onOnit();
        }
    }

    /// <summary>
    /// Runs after FB.Init. Every path ends by invoking the saved init callback once, either
    /// directly or after the token refresh answers.
    /// </summary>
    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Log.i("[FacebookCredential] Failed to Initialize the Facebook SDK");
        }

        // With an existing session, the persisted token is replaced by the refreshed one. Refresh
        // errors are only logged and do not stop init from completing.
        if (IsLoggedIn)
        {
            FB.Mobile.RefreshCurrentAccessToken(result =>
            {
                if (result == null)
                {
                    Log.e("[FacebookCredential] Token result is null");
                    if (_onOnit != null)
                        _onOnit();
                    return;
                }

                if (!string.IsNullOrEmpty(result.Error))
                {
                    Log.e("[FacebookCredential] RefreshCallback fail: {0}", result.Error);
                }

                if (IsLoggedIn && result.AccessToken != null)
                {
                    Token = result.AccessToken.TokenString;
                    Log.e("[FacebookCredential] RefreshCallback succeed: {0}", result.AccessToken.ExpirationTime);
                }

                if (_onOnit != null)
                    _onOnit();
            });
        }
        else if (_onOnit != null)
        {
            _onOnit();
        }
    }

    public void Login(Action<bool> onLogin)
    {
        _onLogin = onLogin;
        // Shortcut: an active SDK session plus a persisted id and token count as logged in without
        // opening the dialog. Logout clears both values, so after it this path is skipped.
        if (IsLoggedIn && !string.IsNullOrEmpty(LoginId) && !string.IsNullOrEmpty(Token))
        {
            Log.e("[FacebookCredential] User was logined");
            onLogin(true);
        }
        else
        {
            Log.e("[FacebookCredential] Start login");

            var perms = new List<string>() {"public_profile", "email", "user_friends"};
            FB.LogInWithReadPermissions(perms, HandleResult);
        }
    }

    /// <summary>
    /// Turns the SDK login result into a single success or failure call on _onLogin. An error, a
    /// cancellation, an empty response or a missing token all end in false, and success may be
    /// delayed until GetUserInfo resolves the user id.
    /// </summary>
    void HandleResult(ILoginResult result)
    {
        if (result == null)
        {
            _onLogin(false);
            Log.e("[FacebookCredential] Null Response\n");
            return;
        }

        // Some platforms return the empty string instead of null.
        if (!string.IsNullOrEmpty(result.Error))
        {
            Log.e("[FacebookCredential] Error - {0}", result.Error);
        }
        else if (result.Cancelled)
        {
            Log.e("[FacebookCredential] Cancelled Response: {0}", result.RawResult);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Log.e("[FacebookCredential] Success Response");
            string accessToken = null;
            if (result.AccessToken != null)
            {
                accessToken = result.AccessToken.TokenString;
            }

            // The token is taken from AccessToken first, with an "access_token" entry in the
            // result dictionary as the fallback.
            if (string.IsNullOrEmpty(accessToken))
            {
                if (result.ResultDictionary != null)
                {
                    object access_token;
                    if (result.ResultDictionary.TryGetValue("access_token", out access_token))
                    {
                        if (access_token != null)
                        {
                            accessToken = access_token.ToString();
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(accessToken))
            {
                _onLogin(false);
                return;
            }
            else
            {
                 Token = accessToken;
            }

            // If "user_id" is absent, the LoginId getter may still return an id persisted by an
            // earlier login, and that id skips the Graph request below.
            if (result.ResultDictionary != null)
            {
                object login_id;
                if (result.ResultDictionary.TryGetValue("user_id", out login_id))
                {
                    if (login_id != null)
                        LoginId = login_id.ToString();
                }
            }

            // With no id at all, success is reported only after GetUserInfo fetches one.
            if (string.IsNullOrEmpty(LoginId))
            {
                GetUserInfo();
            }
            else
            {
                _onLogin(true);
            }

            // Returning here means the shared failure call below runs only for error, cancelled
            // and empty responses.
            return;
        }
        else
        {
            Log.e("[FacebookCredential] Empty Response");
        }

        _onLogin(false);
    }

    /// <summary>
    /// Clearing the persisted id and token forces the next Login to go through the dialog again.
    /// </summary>
    public void Logout()
    {
        FB.LogOut();
        LoginId = string.Empty;
        Token = string.Empty;
    }

    

    /// <summary>
    /// Asks the Graph API for the current user's id, stores it as LoginId and then completes the
    /// pending login with true. An error or a missing dictionary completes it with false.
    /// </summary>
    void GetUserInfo()
    {
        Log.e("[FacebookCredential] Getting user info");
        FB.API("/me?fields=id,first_name", HttpMethod.GET, us =>
        {
            if (string.IsNullOrEmpty(us.Error) && us.ResultDictionary != null)
            {
                LoginId = us.ResultDictionary["id"].ToString();
                 _onLogin(true);
            }
            else
            {
                if (!string.IsNullOrEmpty(us.Error))
                {
                    Log.e("[FacebookCredential] Getting user info error " + us.Error);
                }
                if (us.ResultDictionary == null)
                {
                    Log.e("[FacebookCredential] empty response dictionary");
                }
                _onLogin(false);
            }
        });
    }

    public void GetUserPicture(Action<UnityEngine.Texture> actionTexture)
    {
        FB.API("me/picture?type=square&height=128&width=128", HttpMethod.GET, (result) =>
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Log.w("[FacebookCredential] GetUserPicture failed");
                actionTexture(null);
            }
            else
            {
                Log.i("[FacebookCredential] GetUserPicture sucess");
                actionTexture(result.Texture);
            }
        });
    }

    /// <summary>
    /// On failure the callback gets an empty user id and a null texture. On success it gets the
    /// requested id, so a caller with several requests in flight can match each texture to its
    /// friend.
    /// </summary>
    public void GetFriendsPicture(Action<string, Texture> actionTexture, string otherUser)
    {
        FB.API(System.String.Format("{0}/picture?type=square&height=128&width=128", otherUser), HttpMethod.GET, (result) =>
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Log.w("[FacebookCredential] GetUserPicture failed");
                actionTexture(string.Empty, null);
            }
            else
            {
                Log.i("[FacebookCredential] GetUserPicture sucess");
                actionTexture(otherUser, result.Texture);
            }
        });
    }

    public void GetUserName(Action<string> actionName)
    {
        FB.API("/me?fields=first_name", HttpMethod.GET, (result) =>
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Log.w("[FacebookCredential] GetUserName failed {0}", result.Error);
                actionName(null);
            }
            else
            {
                Log.i("[FacebookCredential] GetUserName sucess");
                actionName(result.ResultDictionary["first_name"].ToString());
            }
        });
    }

    /// <summary>
    /// Requests the friends edge of the persisted LoginId, so it depends on a completed login; the
    /// result maps each friend's id to their name.
    /// </summary>
    public void GetUserFriendList(Action<Dictionary<string, string>> actionName)
    {
        FB.API(String.Format("/{0}/friends", LoginId), HttpMethod.GET, (result) =>
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Log.w("[FacebookCredential] GetUserFriendList failed {0}", result.Error);
                actionName(null);
            }
            else
            {
                Log.i("[FacebookCredential] GetUserFriendList succeded.");

                var dictionary = new Dictionary<string, string>();
                var dataList = (List<object>)result.ResultDictionary["data"];
                for (int i = 0; i < dataList.Count; i++)
                {
                    // Entries lacking id or name use an empty string, and a repeated id keeps the
                    // last entry's name. For example, two entries that both lack "id" collapse
                    // into the single key "" holding the second name.
                    dictionary[getDataValueForKey((Dictionary<string, object>)dataList[i], "id")] = getDataValueForKey((Dictionary<string, object>)dataList[i], "name");
                }
                actionName(dictionary);
            }
        });
    }

    /// <summary>
    /// Opens a feed share dialog with a fixed link, title, caption, description and preview image.
    /// The callback gets false on cancel or error and true when a raw result comes back.
    /// </summary>
    public void Share(Action<bool> shareAction)
    {
        FB.FeedShare( string.Empty, 
                      new System.Uri( "http://linkhere" ),  
                      "title", 
                      "caption", 
                      "Check out this game", 
                      new System.Uri(gameImagePreviewString), 
                      string.Empty, 
                      result => 
                      {
                        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
                        {
                            Log.w("Error on share!");
                            shareAction (false);
                        }
                        else if (!String.IsNullOrEmpty(result.RawResult))
                        {
                            Log.i("Success on share");
                            shareAction (true);
                        }
                });
    }

    /// <summary>
    /// Opens the app invite dialog with the app link and preview image constants, and maps the
    /// result the same way Share does.
    /// </summary>
    public void Invite (Action<bool> inviteAction)
    {
        FB.Mobile.AppInvite(new Uri(gameURLString), new Uri(gameImagePreviewString), result =>
           {
                if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
                {
                    Log.w("Error on invite!");
                    inviteAction (false);
                }
                else if (!String.IsNullOrEmpty(result.RawResult))
                {
                    Log.i("Success on Invite");
                    inviteAction (true);
                }
           });
    }

    /// <summary>
    /// Returns the value for key cast to string, or an empty string when the key is absent.
    /// </summary>
    string getDataValueForKey(Dictionary<string, object> dict, string key)
    {
        object value;
        if (dict.TryGetValue(key, out value))
        {
            return (string)value;
        }
        return string.Empty;
    }




}
