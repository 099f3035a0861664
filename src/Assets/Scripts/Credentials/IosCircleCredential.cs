/*
 * Implements ICredential without a real sign-in. Init only sets an initialized flag, and Login
 * makes sure Init ran and then reports failure. The identity properties return empty strings or
 * false. The other methods only log, except GetUserName, which returns an empty name.
 */
using System;
using System.Collections.Generic;
using Common.Operations;
using Common.Operations.DataTransferObjects;
using Common.Types;
using UnityEngine;
using Obravel.Logger;

public class IosCircleCredential : ICredential
{
    iOSAuthDataDTO serverAuthData;
    private bool isInited;
    private Action<bool> onLogin;
    private bool isLoginning;
    private bool isAvailable = true;

    public IosCircleCredential()
    {
    }

    public void Init(Action onInit)
    {
        // Repeated calls still invoke onInit, so a caller waiting on init always gets its
        // callback.
        if (isInited)
        {
            Log.e("[IOSCircleCredential Already inited");
            if (onInit != null)
                onInit();
            return;
        }

        isInited = true;
        if (onInit != null)
            onInit();
    }

    public void Login(System.Action<bool> onLogin)
    {
        // Whatever the state, the callback receives false once initialization is ensured.
        LoginInit(() =>
        {
            onLogin(false);
        });
    }

    /// <summary>
    /// Runs onComplete exactly once, either through Init or directly when already initialized.
    /// </summary>
    private void LoginInit(System.Action onComplete)
    {
        if (!isInited)
        {
            Init(onComplete);
        }
        else
        {
            onComplete();
        }
    }

    public void Logout()
    {
    }

    /// <summary>
    /// Reports success at once without contacting any service.
    /// </summary>
    public void RegenerateToken(System.Action<bool> onGetToken)
    {
        Log.e("[IOSCredential] No need to refresh token");
        if (onGetToken != null)
            onGetToken(true);
    }

    public AuthData Auth
    {
        // Built from an empty id and an empty token, so only the kind and the device token carry
        // information.
        get { return new AuthData(LoginInfoKind, LocalUserData.DeviceToken, LoginId, Token, "empty"); }
    }


    public string LoginId
    {
        get { return string.Empty; }
    }


    public LoginInfoKind LoginInfoKind
    {
        get { return LoginInfoKind.IosCircle; }
    }

    public bool IsLoggedIn
    {
        get { return false; }
    }

    public bool IsAvailable
    {
        get { return isAvailable; }
        private set { isAvailable = value; }
    }


    public string Token
    {
        get { return string.Empty; }
    }

    public void GetUserFriendList(System.Action<Dictionary<string, string>> actionFriends)
    {
        Log.e("[IosCircleCredential] GetUserFriendList not use for this");
    }

    /// <summary>
    /// Calls back with an empty name before logging. The picture, invite, share and friend list
    /// methods never call back.
    /// </summary>
    public void GetUserName(Action<string> actionName)
    {
        actionName(string.Empty);
        Log.e("[IosCircleCredential] GetUserName not use for this");
    }

    public void GetUserPicture(Action<Texture> actionTexture)
    {
        Log.e("[IosCircleCredential] GetUserPicture not use for this");
    }

    public void Invite(Action<bool> inviteAction)
    {
        Log.e("[IosCircleCredential] Invite not use for this");
    }

    public void Share(Action<bool> shareAction)
    {
        Log.e("[IosCircleCredential] Share not use for this");
    }
}
