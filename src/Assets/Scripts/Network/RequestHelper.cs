/*
 * Chains server requests that load the user's data and fetch the server status. GetUserInfo stores
 * its completion under the UserInfo code and sends the user-info request. On success the handler
 * moves that callback under the UserCountableItems code and requests the countable items. Success
 * or failure of that second request then runs the callback. GetServerStatus posts a JSON request
 * to the status URL with a timeout and a try limit, and calls itself again to retry.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Operations;
using Common.Operations.DataTransferObjects;
using Common.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Assets.Scripts.Tools.ServerStatus;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using UniRx;
using System;
using Facebook.Unity;

public static class RequestHelper {

    #region Temporary solutions

    /// <summary>
    /// Each request step looks up its completion callback here by operation code. A new call
    /// overwrites the entry, so only the latest caller's callback runs.
    /// </summary>
    private static Dictionary<CustomOperationCode, Action> _dictActions = new Dictionary<CustomOperationCode, Action>();

    #endregion

    #region Sync Info With Server

    private static Action syncStorageCompleted;

    public static void SyncInfoWithServer(Action complete, FailCallback fail)
    {
        GetUserInfo(complete, fail);
    }

    /// <summary>
    /// Storage that is already synced skips the server and goes straight to SyncStorageCompleted.
    /// </summary>
    public static void SyncStorageWithServer(Action complete, Action fail, Action precomplete, UniRx.IProgress<float> progress)
    {
        if (!StorageClient.SyncedWithServer)
        {
            syncStorageCompleted = complete;
            StorageClient.SyncWithServer(SyncStorageCompleted, fail, precomplete, progress);
        }
        else
        {
            SyncStorageCompleted();
        }
    }

    private static void SyncStorageCompleted()
    {
        // Uses MonoBehaviour.Invoke to call InitPurchases by name two seconds later, on every
        // completed sync, before the stored callback runs.
        Singleton<PurchasesTool>.Instance.Invoke("InitPurchases", 2.0f);
        if (syncStorageCompleted != null)
        {
            syncStorageCompleted();
        }
    }

    #endregion

    #region Countable item

    /// <summary>
    /// After logging the error, the stored callback still runs, so the user-info chain finishes
    /// without countable data.
    /// </summary>
    private static void OnFailCountable(short errorCode)
    {
        OperationErrorHandler.OnlyWriteLogs(errorCode);
		_dictActions[(CustomOperationCode)CustomOperationCode.UserCountableItems]();
    }

    #endregion

    #region Main Request

    public static void GetUserInfo(Action completeUserInfo, FailCallback failedUserInfo)
    {
		_dictActions[(CustomOperationCode)CustomOperationCode.UserInfo] = completeUserInfo;

		// Only a failed user-info request reaches failedUserInfo. After that, failures in the
		// chain only log and then complete.
		CustomNetwork.Operations.UserInfoOp.SendRequest((UserInfoHandle), new UserInfoRequest(string.Empty, 0, (byte)AccountState.CurrentPlatform, LocalUserData.DeviceToken), 
            (errorCode) => {
                OperationErrorHandler.OnlyWriteLogs(errorCode);
				if (failedUserInfo != null)failedUserInfo(errorCode);
             }, null);
    }

    private static void UserInfoHandle(UserInfoResponse response)
    {
        AccountState.UpdateUserInfo(response);
        // Passes on the callback that GetUserInfo stored, so the caller completes only after
        // countable items are also handled.
        UserData(_dictActions[(CustomOperationCode)CustomOperationCode.UserInfo]);
    }

    private static void UserData(Action onDataUpdate)
    {
		_dictActions[(CustomOperationCode)CustomOperationCode.UserCountableItems] = onDataUpdate;
		CustomNetwork.Operations.UserCountableItemsOp.SendRequest(OnUserItemsCounter, new UserCountableItemsRequest(), OnFailCountable, null);
    }

    private static void OnUserItemsCounter(UserCountableItemsResponse response)
    {
        AccountState.User.UpdateCountableItem(response);
		_dictActions[(CustomOperationCode)CustomOperationCode.UserCountableItems]();
    }
    #endregion

    static string ServerStatusURL { get { return PhotonSettings.GetPhotonServerSettings().StatusURL; } }

    /// <summary>
    /// Counts failed status tries across the recursive retries. Three tries is the limit.
    /// </summary>
    static int requestHostTriesCount = 0;
    static int requestStatusTriesCount = 0;

    /// <summary>
    /// Outside callers reset the counter, while retries pass false to keep it. For example, three
    /// WWW errors raise it to 3, and the next call goes straight to failAction.
    /// </summary>
    public static void GetServerStatus(Action<ClientServerInfoResponseDTO> completeAction, Action failAction, bool resetTries = true)
    {
        if (resetTries)
        {
            requestHostTriesCount = 0;
        }

        if (requestHostTriesCount >= 3)
        {
            Log.e("[GetStatus] Sync tries count tries exceed the limit");
            failAction();
            return;
        }   

        Log.w("[GetStatus] Syncing with status url - " + ServerStatusURL);

        // Branch is sent only when the settings name one other than None; otherwise it is null.
        var infoReq = new ClientServerInfoRequestDTO()
        {
            MajorVersion = 0,
            MinorVersion = 6,
            PatchVersion = 16,
            BuildNumber = 295,
            Platform = LogWriter.GetPlatform(),
            Branch = (PhotonSettings.GetPhotonServerSettings().ServerConnectBranch != LogData.Branch.None)? (LogData.Branch?)PhotonSettings.GetPhotonServerSettings().ServerConnectBranch : null
        };

        var encodedData = System.Text.Encoding.UTF8.GetBytes(JsonWriter.Serialize(infoReq));
    
        ObservableWWW.PostWWW(ServerStatusURL, encodedData, new Dictionary<string, string>()
        {
            {"Content-Type", "application/json"},
            {"Accepts", "application/json" }
        })
        .Timeout(TimeSpan.FromSeconds(12))
        .CatchIgnore((System.TimeoutException exception) =>
        {
            // A timeout sets the counter to the limit, so the retry call fails at once instead of
            // trying again.
            requestHostTriesCount = 3;
            GetServerStatus(completeAction, failAction, false);
            LogWriter.currentLogWritter.WriteLog("Login server", "Request timeout", LogType.Error);
        })
        .CatchIgnore((WWWErrorException ex) =>
        {
            Log.e("[GetStatus] Error getting status - " + (ex == null ? string.Empty : ex.Message));
            if(ex != null && ex.HasResponse)
            {
                Log.e("[GetStatus] Status code - " + ex.StatusCode);
            }
            requestHostTriesCount++;
            GetServerStatus(completeAction, failAction, false);

        })
        .CatchIgnore((Exception exception) =>
        {
            // Any other exception is only logged and starts no retry.
            Log.e("[GetStatus] Exception - " + (exception == null ? string.Empty : exception.Message));
        })
        .Subscribe((WWW www) =>
        {
            try
            {
                var response = JsonReader.Deserialize<ClientServerInfoResponseDTO>(www.text);
                // With a null completeAction the parsed response is dropped and no funnel event is
                // recorded.
                if (completeAction != null)
                {
                    Singleton<LoadingManager>.Instance.RegisterFunelLoadingEvent("handling_server_status", false);
                    completeAction(response);
                }
            }
            catch (Exception exception)
            {
                LogWriter.currentLogWritter.WriteLog("Server status deserialize exception", exception.Message, LogType.Error);
                Log.e("[RequestHelper] Deserialize exception - " + exception.Message);
                // A body that can't be deserialized counts as a failed try and is retried.
                requestHostTriesCount++;
                GetServerStatus(completeAction, failAction, false);
            }
        });
    }
}
