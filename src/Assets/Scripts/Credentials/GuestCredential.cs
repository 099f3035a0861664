/*
 * A guest login with no remote step. Init, Login and RegenerateToken call their callback at once
 * with success. The identity comes from LocalUserData: the device token is the login id and the
 * user secret is the token. Of the social calls only GetUserName answers its callback; the others
 * just log an error.
 */
using System;
using System.Collections.Generic;
using Common.Types;
using UnityEngine;
using Obravel.Logger;

public class GuestCredential : ICredential
{
    public void Init(Action onInit)
    {
        // A null callback is skipped; otherwise it runs before Init returns.
        if (onInit != null)
            onInit();
    }

    public void Login(Action<bool> onLogin)
    {
        if (onLogin != null)
            onLogin(true);
    }

    public void Logout()
    {
    }

    public void RegenerateToken(Action<bool> onGetToken)
    {
        Log.e("[GuestCredential] No need to refresh token");
        if (onGetToken != null)
            onGetToken(true);
    }

    public AuthData Auth
    {
        // Built anew on each read; the device token fills both the second argument and, through
        // LoginId, the third.
        get { return new AuthData(LoginInfoKind, LocalUserData.DeviceToken, LoginId, Token, "empty"); }
    }

    public string LoginId
    {
        get { return LocalUserData.DeviceToken; }
    }

    public LoginInfoKind LoginInfoKind
    {
        get { return LoginInfoKind.Guest; }
    }

    /// <summary>
    /// Always true, so callers never see a logged-out guest.
    /// </summary>
    public bool IsLoggedIn
    {
        get { return true; }
    }

    public bool IsAvailable
    {
        get { return true; }
    }

    public string Token
    {
        get { return LocalUserData.UserSecret; }
    }

    public void GetUserFriendList(Action<Dictionary<string, string>> actionFriends)
    {
        Log.e("[GuestCredential] GetUserFriendList not use for this");
    }

    public void GetUserName(Action<string> actionName)
    {
        actionName(string.Empty);
        Log.e("[GuestCredential] GetUserName not use for this");
    }

    public void GetUserPicture(Action<Texture> actionTexture)
    {
        Log.e("[GuestCredential] GetUserPicture not use for this");
    }

    public void Invite(Action<bool> inviteAction)
    {
        Log.e("[GuestCredential] Invite not use for this");
    }

    public void Share(Action<bool> shareAction)
    {
        Log.e("[GuestCredential] Share not use for this");
    }
}
