/*
 * Contract of a login source: its kind, auth data and state, a lifecycle of Init, Login, Logout
 * and token renewal, and social lookups. Results come back through callbacks.
 */
using System;
using System.Collections.Generic;
using Common.Types;
using UnityEngine;

public interface ICredential
{
    LoginInfoKind LoginInfoKind { get; }
    AuthData Auth { get; }
    string LoginId { get; }
    bool IsLoggedIn { get; }
    bool IsAvailable { get; }

    void Init(Action onInit);
    void Login(Action<bool> onLogin);
    void Logout();
    void RegenerateToken(Action<bool> onGetToken);

    void GetUserPicture(Action<Texture> actionTexture);
    void GetUserName(Action<string> actionName);
    void GetUserFriendList(Action<Dictionary<string, string>> actionFriends);
    void Share(Action<bool> shareAction);
    void Invite(Action<bool> inviteAction);
}
