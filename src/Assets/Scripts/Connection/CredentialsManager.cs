/*
 * Keeps the guest, Facebook and Google credential objects in one static list and routes login,
 * logout, profile, social and account-sync calls to the one whose LoginInfoKind matches. The
 * active kind, the per-kind local login flags and the force-login flag are stored in PlayerPrefs,
 * so they survive restarts. Init, retry and callback state lives only in static fields. Init must
 * run first: it starts each credential and fires its callback once all have reported back or five
 * seconds have passed. Authentication replies go through OnConnectAuthResponse, with its retry
 * counter and blocking popups, while account-check replies reach CheckAccountResponse through the
 * subscription made in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Types;
using ExitGames.Client.Photon;
using I2.Loc;
using UniRx;
using UnityEngine;
using Obravel.Common;
using Obravel.Logger;
using Obravel.Operations.DataTransferObjects;
using Obravel.Storage;

public class CredentialsManager
{
    /// <summary>
    /// Set by the version-outdated and ban branches of OnConnectAuthResponse; nothing in this class
    /// clears it.
    /// </summary>
    public static bool IsConnectionBlocked = false;
    /// <summary>
    /// True while an authentication failure is unresolved; cleared on success, on
    /// AppAuthFailedNoUser, or once a silent token regeneration calls back.
    /// </summary>
    public static bool IsAuthFailed = false;

    #region Private Properties
    
    private static Action<bool> _actionOnLogin;

    private static List<ICredential> _availableCreditials = new List<ICredential>();

    private static bool _inited = false;
    private static Action OnInit;
    /// <summary>
    /// Counts credentials that have not yet called back from Init; FinishInit runs when it reaches
    /// zero.
    /// </summary>
    private static int credsWaitingToInit = 0;

    private static int currentAuthAttempt = 0;
    /// <summary>
    /// Failures are retried silently while currentAuthAttempt is at most this value, so with 2
    /// there are three silent regenerations before the popup.
    /// </summary>
    private static int maxAuthAttempts = 2;
    private static bool isShownAuthFailed = false;
    /// <summary>
    /// Only one account check is tracked: a second GetAccountInfo before the reply arrives replaces
    /// both callbacks, and the first caller is never called back.
    /// </summary>
    private static Action<GetAccountInfoResponse> AccountInfoSuccessCallback;
    private static Action<short> AccountInfoFailCallback;

    #endregion
    
    static CredentialsManager()
    {
        // Insertion order here is the search order for Get and GetLocalFirstLoginned: Guest, then
        // Facebook, then Google.
        _availableCreditials.Add(new GuestCredential());
        _availableCreditials.Add(new FacebookCredential());
        _availableCreditials.Add(new GoogleCredential());
        
        // Static subscription, so every response the peer listener raises passes through
        // CheckAccountResponse, which ignores all but CheckAccount.
        PhotonPeerListener.Instance.onResponse += CheckAccountResponse;
    }

    public static LoginInfoKind GameServiceLoginType
    {
        get { return LoginInfoKind.GooglePlay; }
    }
    #region Get/Set Login Type

    public static ICredential ActiveCredential
    {
        // Resolved by scanning the list for the kind saved in PlayerPrefs, so it follows any write
        // to ActiveInfoKind at once.
        get { return Get(ActiveInfoKind); }
    }

    public static bool IsLogginedNotGuest
    {
        get { return ActiveCredential.LoginInfoKind != LoginInfoKind.Guest && ActiveCredential.IsLoggedIn; }
    }

    public static bool IsLogining { get; private set; }

    public static void Login(LoginInfoKind loginInfoKind, Action<bool> loginCallback, bool activate = false)
    {
        if (IsLogining)
        {
            Log.e("[CredentialsManager] Can't start new login, the previous not finished yet");
            if (loginCallback != null) loginCallback(false);
            return;
        }
     
        Log.e("[CredentialsManager] Login to " + loginInfoKind);

        // Cleared only inside the credential's callback, so any further Login call fails
        // immediately until the credential reports back, whether or not it succeeded.
        IsLogining = true;

        Get(loginInfoKind).Login(
            succeed =>
            {
                // With activate false a successful login leaves the active kind and the local flag
                // untouched; with activate true only success switches them.
                if (activate)
                {
                    if (succeed)
                    {
                        ActiveInfoKind = loginInfoKind;
                        SetLocalLoginned(loginInfoKind, true);
                    }
                }

                IsLogining = false;

                if (loginCallback != null) loginCallback(succeed);
            }
        );
    }

    public static LoginInfoKind ActiveInfoKind
    {
        // Stored as an int; until something is saved, Guest is returned.
        get { return (LoginInfoKind) PlayerPrefs.GetInt("ActiveInfoKind", (int) LoginInfoKind.Guest); }
        set
        {
            Log.e("[CredentialManager] Set active info type - " + value);
            PlayerPrefs.SetInt("ActiveInfoKind", (int) value);
        }
    }

    private static string localLoginTypeKey(LoginInfoKind infoKind)
    {
        return "LocalLoginState_" + infoKind;
    }

    public static bool IsLocalLoginned(LoginInfoKind loginType)
    {
        // A missing key reads as -1, so a kind that was never set counts as not logged in, the
        // same as an explicit 0.
        return PlayerPrefs.GetInt(localLoginTypeKey(loginType), -1) > 0;
    }

    public static void SetLocalLoginned(LoginInfoKind loginType, bool state)
    {
        PlayerPrefs.SetInt(localLoginTypeKey(loginType), state ? 1 : 0);
    }

    /// <summary>
    /// Returns the first kind in list order whose local flag is set and that is not in exclude;
    /// with Guest and Google flagged and exclude = {Guest}, Google is returned. A null exclude
    /// excludes nothing, and null comes back when no kind qualifies.
    /// </summary>
    public static LoginInfoKind? GetLocalFirstLoginned(LoginInfoKind[] exclude)
    {
        foreach (ICredential cred in _availableCreditials)
        {
            if (IsLocalLoginned(cred.LoginInfoKind))
            {
                if (exclude != null && exclude.Contains(cred.LoginInfoKind)) continue;
                return cred.LoginInfoKind;
            }
        }

        return null;
    }

    #endregion

    #region Handle First Login

    public static bool ShouldForceLogin
    {
        // Defaults to true, so a fresh install is forced to log in until something sets it false.
        get { return PlayerPrefs.GetInt("ShouldForceLogin", 1) > 0; }
        set { PlayerPrefs.SetInt("ShouldForceLogin", value ? 1 : 0); }
    }

    #endregion
    
    public static void Init(Action onInit)
    {
        // A second call returns at once, and its onInit is never stored or run.
        if (_inited)
        {
            return;
        }
        
        _inited = true;
        
        OnInit = onInit;
        
        // Set before any credential starts, so a callback that arrives during the loop still
        // counts against the full total.
        credsWaitingToInit = _availableCreditials.Count;
        foreach (ICredential credential in _availableCreditials)
        {
            credential.Init(CredInited);
        }
        
        // if some error types in FB/GPlus not response
        Observable.Timer(TimeSpan.FromSeconds(5)).Subscribe(
            delegate (long time)
            {
                // Fallback after five seconds; if every credential has already reported, OnInit is
                // null by now and this does nothing.
                FinishInit();
            }
        ); 
    }
    
    private static void CredInited()
    {
        credsWaitingToInit--;

        // Uses <= so that repeated callbacks pushing the count below zero still reach FinishInit,
        // which runs OnInit at most once.
        if (credsWaitingToInit <= 0)
        {
            FinishInit();
        }
    }
    
    private static void FinishInit()
    {
        // OnInit also serves as the done flag: clearing it after the call means the timer path and
        // the CredInited path together run the callback only once.
        if (OnInit != null)
        {
            OnInit();
            OnInit = null;

            foreach (ICredential credential in _availableCreditials)
            {
                Log.w("[CredentialManager] {0} logined status - {1}", credential.LoginInfoKind, credential.IsLoggedIn);
            }
        }
    }
    
    public static void ServerSyncAllSocialFriendsList()
    {
        foreach (ICredential cred in _availableCreditials)
        {
            // Only credentials that report IsLoggedIn are synced, each with its own request.
            if (cred.IsLoggedIn)
            {
                ServerSyncSocialFriendsList(cred.LoginInfoKind);
            }
        }
    }
    
    public static void ServerSyncSocialFriendsList(LoginInfoKind loginInfoKind)
    {
        Get(loginInfoKind).GetUserFriendList(
            friendInfos =>
            {
                // Nothing is sent for a null or empty list; otherwise only the dictionary keys go
                // to the server, and any failure is only logged.
                if (friendInfos == null || friendInfos.Count == 0)
                {
                    Log.w("[CredentialsManager] GetUserFriendList {0} no friends", loginInfoKind);
                }               
                else
                {
                    CustomNetwork.Operations.UpdateFriendsFromSocialOp.SendRequest(
                        response => { Log.i("[CredentialsManager] UpdateFriendsFromSocialOp {0} succeed", loginInfoKind); },
                        new UpdateFriendsFromSocialRequest(loginInfoKind, friendInfos.Keys.ToArray()),
                        errorCode =>
                        {
                           OperationErrorHandler.OnlyWriteLogs(errorCode);
                        }
                    );
                }
            }
        );
    }
    
    public static void LogOut(LoginInfoKind loginInfo, bool setGuest = true)
    {
        // The local login flag for this kind is left as it is; at most the active kind is reset.
        Get(loginInfo).Logout();
        if (setGuest)
        {
            ActiveInfoKind = LoginInfoKind.Guest;
        }
    }

    public static ICredential Get(LoginInfoKind loginType)
    {
        foreach (ICredential credential in _availableCreditials)
        {
            if (credential.LoginInfoKind == loginType)
            {
                return credential;
            }
        }

        // An unknown kind is logged and yields null.
        Log.e("[CredentialsManager]  Get {0} fail ", loginType);
        
        return null;
    }

    public static void GetUserImage(LoginInfoKind loginInfo, Action<Texture> actionTexture)
    {
        Get(loginInfo).GetUserPicture(actionTexture);
    }

    public static void GetUserName(LoginInfoKind loginInfo, Action<string> actionName)
    {
        Get(loginInfo).GetUserName(actionName);
    }
    
    public static void GetUserFriendList(LoginInfoKind loginInfo, Action<Dictionary<string, string>> actionName)
    {
        Get(loginInfo).GetUserFriendList(actionName);
    }

    public static void Share(LoginInfoKind loginInfo, Action<bool> actionShare)
    {
        Get(loginInfo).Share(actionShare);
    }

    public static void Invite(LoginInfoKind loginInfo, Action<bool> actionInvite)
    {
        Get(loginInfo).Invite(actionInvite);
    }
    
    public static void ShowVersionUpdatePopup()
    {
        // Blocking popup whose button opens android_update_url from the client config grid when
        // that entry exists and is non-empty; otherwise pressing it opens nothing.
        Singleton<PopupSystem>.Instance.ShowBlockingGamePopup(ScriptLocalization.Screens_Popup.game_versionOutdated, 
                                                          ScriptLocalization.Game_Common.update, () =>
            {
                string url = null;

                if (Storage.GetGrid<ClientConfigGSI>().ContainsInnerKey(ClientConfigTypes.android_update_url))
                {
                    url = Storage.GetGrid<ClientConfigGSI>().Get(ClientConfigTypes.android_update_url).Value;
                }

                if (!string.IsNullOrEmpty(url))
                {
                    Application.OpenURL(url);
                }
            });
			
		// Set right after the popup is shown, not when its button is pressed.
		IsConnectionBlocked = true;
    }

    public static void OnConnectAuthResponse(OperationResponse response)
    {
        // Cast before the op-code check; replies for other operations are then dropped without any
        // effect.
        CustomErrorCode responseErrorCode = (CustomErrorCode) response.ReturnCode;
        
        if (response.OperationCode != (byte) OperationCode.Authenticate)
        {
            return;
        }

        Log.w("[CredentialsManager] Auth response - " + response);
        
        // switch cant operate not constant value, so the codes are compared one by one
        if (responseErrorCode == CustomErrorCode.OperationSuccess)
        {
            currentAuthAttempt = 0;
            IsAuthFailed = false;
        }
        else if (responseErrorCode == CustomErrorCode.AppVersionFail)
        {
            ShowVersionUpdatePopup();
        }
        else if (responseErrorCode == CustomErrorCode.AppAuthBanned)
        {
            // The int in ErrorParam1 is turned into the ban expiry by DateTimeFromSeconds and
            // shown in local time in the popup.
            DateTime expireTime = ((int) response.Parameters[(byte) OperationParameterKey.ErrorParam1]).DateTimeFromSeconds();
            Singleton<PopupSystem>.Instance.ShowBlockingGamePopup(string.Format(ScriptLocalization.Screens_Popup.game_accountBanned, expireTime.ToLocalTime()));
	        IsConnectionBlocked = true;
        }
        else if (responseErrorCode == CustomErrorCode.AppAuthFailedAlreadyOnline)
        {
            Log.e("[CredentialsManager] Authentication failed - already online");
        }
        else if (responseErrorCode == CustomErrorCode.AppAuthSecretExpired)
        {
            Log.e("[CredentialsManager] Auth secret expired");
            Singleton<LoadingManager>.Instance.ReloadGameWithNewToken();
        }
        else if (responseErrorCode == CustomErrorCode.AppAuthFailedNoUser)
        {
            // A missing user resets the retry state just as success does: the counter and the
            // failure flag are both cleared.
            currentAuthAttempt = 0;
            IsAuthFailed = false;
        }
        else if (responseErrorCode == CustomErrorCode.MaxCcuReached)
        {
            Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.ccu_limit_reached, Singleton<LoadingManager>.Instance.SplashReloadGame, false);
            isShownAuthFailed = true;
        }
        else if (responseErrorCode == CustomErrorCode.InvalidAuthentication)
        {
            // Loops: the popup's close action calls InvalidAuthHandle again, so the message comes
            // back each time it is dismissed.
            InvalidAuthHandle((short) responseErrorCode);
        }
        else if (responseErrorCode == CustomErrorCode.AppAuthFailedDataNotAvailable ||
                 responseErrorCode == CustomErrorCode.InvalidOperationCode ||
                 responseErrorCode == CustomErrorCode.AppAuthFailedDeviceIdIsEmpty ||
                 responseErrorCode == CustomErrorCode.CustomAuthenticationFailed ||
                 responseErrorCode == CustomErrorCode.OperationFailed)
        {
            IsAuthFailed = true;
            
            // Trace: failures with the counter at 0, 1 and 2 regenerate the token silently and
            // raise it to 3; the next failure sees 3 > 2 and shows the popup. Only the success and
            // NoUser branches reset the counter.
            if (currentAuthAttempt > maxAuthAttempts)
            {
                LogWriter.currentLogWritter.WriteLog("Authentication operation error after attempts", ""+responseErrorCode, LogType.Log);
                
                Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Game_Popup.authFailed, () =>
                {
                    // On confirmation, the local flag of the active kind is cleared and the player
                    // falls back to Guest before reauthenticating and reloading through the
                    // splash.
                    SetLocalLoginned(ActiveInfoKind, false);
                    ActiveInfoKind = LoginInfoKind.Guest;
                    Connection.Instance.Reauthenticate(Singleton<LoadingManager>.Instance.SplashReloadGame);
                    isShownAuthFailed = false;
                }, false);                
            }
            else
            {
                ActiveCredential.RegenerateToken( 
                result =>
                 {
                    // The regeneration result is ignored; the flag clears and the game reloads
                    // with the new token either way.
                    IsAuthFailed = false;
                    Singleton<LoadingManager>.Instance.ReloadGameWithNewToken();
                    
                });
                
                // Incremented as soon as the request is made, not in its callback, so the count
                // tracks attempts started.
                currentAuthAttempt ++;

                Log.e("[CredentialsManager] Reauthenticate silent - " + ActiveInfoKind);
            }
        }
        else
        {
            Log.e("[CredentialManager] error code unhandled - " + responseErrorCode);
            LogWriter.currentLogWritter.WriteLog("Authenticate no handled error", ""+responseErrorCode, LogType.Log);
        }
    }

    private static void InvalidAuthHandle(short errorCode)
    {
        OperationErrorHandler.SimpleMessageShowPopup(errorCode, () =>
        {
            InvalidAuthHandle(errorCode);
        });
        IsAuthFailed = true;
    }
    
    public static void GetAccountInfo(ICredential cred, Action<GetAccountInfoResponse> successCallback, Action<short> failCallback) 
    {
        AccountInfoSuccessCallback = successCallback;
        AccountInfoFailCallback = failCallback;

        Dictionary<byte, object> operationParametersCustom = new Dictionary<byte, object>()
        {
            {(byte) OperationParameterKeyCustom.AuthMethod, cred.Auth.ToString()}
        };
        // Sends the credential's Auth as a string under AuthMethod; the reply is handled in
        // CheckAccountResponse, not here.
        PhotonNetwork.networkingPeer.OpCustom((byte)OperationCodeCustom.CheckAccount, operationParametersCustom, true, 0, true);
    }
    
    public static void CheckAccountResponse(OperationResponse response)
    {
        if (response.OperationCode != (byte)OperationCodeCustom.CheckAccount) 
            return;

        if (response.ReturnCode == (short)CustomErrorCode.OperationSuccess) 
        {
            if (AccountInfoSuccessCallback != null) 
            {
                AccountInfoSuccessCallback(response.Parameters.ToDTO<GetAccountInfoResponse>());
            }
        }
        else if( response.ReturnCode == (short)CustomErrorCode.RecordNotFound ) 
        {
            if (AccountInfoSuccessCallback != null) 
            {
                // RecordNotFound is reported as success with null, so callers can tell a missing
                // account apart from a failed request, which reaches the fail callback with the
                // raw return code.
                AccountInfoSuccessCallback(null);
            }
        }
        else 
        {
            if (AccountInfoFailCallback != null) {
                AccountInfoFailCallback( response.ReturnCode );
            }
        }
    }
    
    #region Syncing account by guid method
    
    /// <summary>
    /// Held only in memory, so a pending sync is lost if the process ends before CheckSyncOnLoad
    /// runs.
    /// </summary>
    private static LoginInfoKind? SyncInfoKind = null;

    /// <summary>
    /// On next game load login must be synced from this info type to actual
    /// </summary>
    public static void SetSyncOnNextLoad(LoginInfoKind syncInfoKind)
    {
        Log.w("[CredentialManager] Set sync on next load {0} ", syncInfoKind);
        
        SyncInfoKind = syncInfoKind;
    }
    
    public static void CheckSyncOnLoad()
    {
        if (SyncInfoKind != null)
        {
            Log.w("[CredentialManager] Syncing from to {0}", SyncInfoKind);
            
            SyncAccount(
                        SyncInfoKind.Value, 
                        syncResult =>
                        {
                            Log.w("[CredentialManager] Syncing result {0}", syncResult);
                        }, 
                        true);
            
            // Cleared right after the sync starts, so each request is used once whatever its
            // result.
            SyncInfoKind = null;
        }
    }

    /// <summary>
    /// Synchronize game account with selected authKey
    /// </summary>
    public static void SyncAccount(LoginInfoKind infoKind, Action<bool> syncResult, bool shouldRegenerateAuth = false)
    {
        if (shouldRegenerateAuth)
        {
            // A fresh token is fetched first and the sync is sent from its callback, whatever the
            // regeneration result.
            Get(infoKind).RegenerateToken(
                    result =>
                    {
                        Debug.LogError("[LoadingManager] Token regen");
                        SyncAccountOperation(infoKind, syncResult);
                    });
        }
        else
        {
            SyncAccountOperation(infoKind, syncResult);
        }
    }

    private static void SyncAccountOperation(LoginInfoKind infoKind, Action<bool> syncResult)
    {
        CustomNetwork.Operations.SyncAccountOp.SendRequest(
                response =>
                {
                    // A successful sync marks that kind as locally logged in, which
                    // IsLocalLoginned and GetLocalFirstLoginned read later; errors show a popup
                    // and report false.
                    SetLocalLoginned(infoKind, true);

                    if (syncResult != null)
                    {
                        syncResult(true);
                    }
                },
                new SyncAccountRequest(Get(infoKind).Auth.ToString()),
                code =>
                {
                    OperationErrorHandler.SimpleMessageShowPopup(code);
                    if (syncResult != null)
                    {
                        syncResult(false);
                    }
                }
                );
    }
    
    #endregion
}
