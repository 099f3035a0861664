/*
 * Keeps one persistent Photon connection and drives it through connecting to the master server,
 * joining or creating a two-player room, and disconnecting. Callers pass callbacks that are stored
 * in fields, and Photon's named event methods below fire them later. _onConnectToMaster is the
 * main relay: any step that can't run until the master connection is back, such as a retry or the
 * step after leaving a room, is parked there and runs on the next OnConnectedToMaster. _state,
 * joinCounter and _beSync are shared by these paths, so the order in which the callbacks fire
 * matters.
 */
using System;
using ExitGames.Client.Photon;
using Obravel.Operations.CustomOperations;
using UnityEngine;

public class Connection : Photon.MonoBehaviour
{
    [SerializeField]
    State _state = State.NotDefined;
    [SerializeField]
    String _roomName;

    System.Action _onConnectToMaster;
    System.Action _onJoinRoom;
    System.Action _onLeftRoom;
    System.Action _onComplete;
    System.Action _onDisconnect;
    System.Action<bool, string> _onFail;
    System.Action<bool> _onConnectToRoomFail;
    System.Action _onConnectException;

    /// <summary>
    /// Only written to the log.
    /// </summary>
    int currentTryConnection { get; set; }
    static Connection _instance = null;

    /// <summary>
    /// Counts JoinOrCreateRoom attempts since the last ConnectToRoom; see the limit there.
    /// </summary>
    int joinCounter = 0;

    /// <summary>
    /// True once the server sync in OnJoinedRoom has succeeded, so later room joins skip it;
    /// Disconnect resets it.
    /// </summary>
    bool _beSync = false;

    /// <summary>
    /// Created lazily on first access and kept across scene loads, so the stored callbacks outlive
    /// scene changes.
    /// </summary>
    public static Connection Instance
    {
        get
        {
            if (_instance == null)
            {
                Obravel.Logger.Log.i("[Connection] Creating connection");
                GameObject go = new GameObject("Connection");
                _instance = go.AddComponent<Connection>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    private void OnApplicationPause(bool paused)
    {
        Obravel.Logger.Log.i("[Connection]  OnApplicationPause. Is pause {0}, message queue {1}. state {2}", paused, PhotonNetwork.isMessageQueueRunning, PhotonNetwork.connectionState);
        
        if (paused)
            PlayerPrefs.Save();
    }


    /// <summary>
    /// Stores the callbacks for this request and resets the join counter. If there is no connection
    /// yet, the room step waits until the master server is reached.
    /// </summary>
    public void ConnectToRoom(string roomName, Action onConnect, System.Action<bool, string> onFail, System.Action onConnectException)
    {
        _state = State.Connecting;
        _roomName = roomName;
        Obravel.Logger.Log.w("[Connection]  ConnectToRoom  {0} connected {1}", _roomName, PhotonNetwork.connected);
        joinCounter = 0;
        _onComplete = onConnect;
        _onFail = onFail;
        _onConnectException = onConnectException;

        if (!PhotonNetwork.connected)
            ConnectToMaster(JoinOrCreateRoom);

        else JoinOrCreateRoom();
    }

    /// <summary>
    /// Sets Logout before disconnecting so that OnDisconnectedFromPhoton treats the disconnect as
    /// intended and does not report a failure. When already offline, the callback runs at once.
    /// </summary>
    public void Disconnect(System.Action onDisconnect)
    {
        _beSync = false;
        _state = State.Logout;
        _onDisconnect = onDisconnect;

        if (PhotonNetwork.connected)

            PhotonNetwork.Disconnect();

        else
        {
            _state = State.Disconnected;
            if (_onDisconnect != null)
                _onDisconnect();

            _onDisconnect = null;
        }
    }

    /// <summary>
    /// Disconnects first so the rebuilt auth values are used on the next connect.
    /// </summary>
    public void Reauthenticate(Action onComplete)
    {
        Disconnect(() =>
        {
            RefreshAuthParameters();
            if (onComplete != null)
                onComplete();
        });
    }

    /// <summary>
    /// Always replaces the auth values. SetStartSettingToPhoton only builds them when none exist,
    /// so this is how changed credentials reach Photon. Clearing Token makes the server issue a new
    /// one, which OnConnectedToMaster then stores.
    /// </summary>
    public void RefreshAuthParameters()
    {
        PhotonNetwork.AuthValues = new AuthenticationValues();
        PhotonNetwork.AuthValues.AuthType = CustomAuthenticationType.Custom;

        var activeCred = CredentialsManager.ActiveCredential;
        Obravel.Logger.Log.i("[Connection]  Active creditians {0}", activeCred.LoginInfoKind);
        if (!activeCred.IsLoggedIn)
        {
            Obravel.Logger.Log.w("[Connection]  Active creditians not loginned");
        }
        
        PhotonNetwork.AuthValues.UserId = activeCred.LoginId;
        PhotonNetwork.AuthValues.AuthGetParameters = activeCred.Auth.ToString();
        PhotonNetwork.AuthValues.Token = null;
    }

    /// <summary>
    /// Settings for named rooms: two players and not visible, so random matchmaking can't find them
    /// and they are reached only by name. EmptyRoomTtl is in milliseconds.
    /// </summary>
    RoomOptions GetRoomOptions()
    {
        RoomOptions result = new RoomOptions();
        result.MaxPlayers = 2;
        result.IsOpen = true;
        result.IsVisible = false;
        result.EmptyRoomTtl = 100;
        
        return result;
    }

    /// <summary>
    /// Leaves the current room first; JoinRandom then runs after the master connection is back
    /// (OnLeftRoom, then OnConnectedToMaster).
    /// </summary>
    public void RandomMatchmaking(System.Action onConnect, System.Action<bool, string> onFail)
    {
        _onComplete = onConnect;
        _onFail = onFail;

        LeaveRoom(JoinRandom);
    }

    /// <summary>
    /// An empty name lets the server assign one, and the room is visible so that other players'
    /// random joins can find it.
    /// </summary>
    void CreateRandom()
    {
        _roomName = null;

        RoomOptions roomOptions = new RoomOptions();
        roomOptions.MaxPlayers = 2;
        roomOptions.IsOpen = true;
        roomOptions.IsVisible = true;
        Obravel.Logger.Log.i("[Connection] CreateRandom");
        PhotonNetwork.CreateRoom(string.Empty, roomOptions, TypedLobby.Default);
    }

    void JoinRandom()
    {
        ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "map", 1 } };

        // If the request can't be sent, the same attempt is retried on the next master connection.
        if (!PhotonNetwork.JoinRandomRoom())
        {
            Obravel.Logger.Log.w("[Connection]  JoinRandom");
            _onConnectToMaster = JoinRandom;
        }
    }

    /// <summary>
    /// joinCounter goes up after every attempt that passes this check. Starting from 0, calls with
    /// 0, 1 and 2 go ahead, and a fourth call (counter 3) fails without counting.
    /// </summary>
    void JoinOrCreateRoom()
    {
        if (joinCounter > 2)
        {
            FailConnect(true, "TooHighJoinRoomCounter");
            return;
        }

        Obravel.Logger.Log.i("[Connection]  JoinOrCreateRoom new:{0} old:{1}", _roomName, PhotonNetwork.room);
        // Not in a room: create the named room. If the name exists, OnPhotonCreateRoomFailed joins
        // it instead.
        if (PhotonNetwork.room == null || string.IsNullOrEmpty(PhotonNetwork.room.Name))
        {
            Obravel.Logger.Log.i("[Connection]  JoinOrCreateRoom PhotonNetwork.JoinRoom");
            if (!PhotonNetwork.CreateRoom(_roomName, GetRoomOptions(), TypedLobby.Default))
            {
                _onConnectToMaster = JoinOrCreateRoom;
            }
        }
        else if (!PhotonNetwork.room.Name.Equals(_roomName))
            LeaveRoom(JoinOrCreateRoom);
        else
        {
            Obravel.Logger.Log.i("[Connection]  JoinToRoom sync  onConnect");
            FinisConnection();
        }

        joinCounter++;
    }

    /// <summary>
    /// _state becomes Normal only when a completion callback was waiting, and only after that
    /// callback has run.
    /// </summary>
    void FinisConnection()
    {
        Obravel.Logger.Log.i("[Connection]  FinisConnection");
       
        _beSync = true;
        if (_onComplete != null)
        {
            _onComplete();
            _state = State.Normal;
            _onComplete = null;
        }
    }

    /// <summary>
    /// The callback is not run here. OnLeftRoom moves it to _onConnectToMaster.
    /// </summary>
    public void LeaveRoom(System.Action onLeave)
    {
        _onLeftRoom = onLeave;
        PhotonNetwork.LeaveRoom(true);
    }

    /// <summary>
    /// A null onFail or onException keeps the earlier handler. The connection is always dropped
    /// first, and the reconnect is scheduled from the disconnect callback.
    /// </summary>
    public void ConnectToMaster(System.Action onConnect, System.Action<bool, string> onFail = null, System.Action onException = null)
    {
        if (onFail != null) _onFail = onFail;
        if (onException != null) _onConnectException = onException;

        Obravel.Logger.Log.w("[Connection]  ConnectToMaster");
        _onConnectToMaster = onConnect;
        _state = State.Connecting;
        SetStartSettingToPhoton();
        Disconnect(() =>
        {
            // Disconnect set Logout, so Connecting is set again here. Cancelling any pending call
            // makes repeated requests start only one ConnectUsingSettings.
            _state = State.Connecting;
            CancelInvoke("ConnectUsingSettings");
            Invoke("ConnectUsingSettings", 0.2f);
        });
    }

    void ConnectUsingSettings()
    {
        PhotonNetwork.ConnectUsingSettings(AccountState.SendVersion);        
    }

    void SetStartSettingToPhoton()
    { 
        PhotonSettings.InitSetting();
        PhotonNetwork.PhotonServerSettings = PhotonSettings.GetPhotonServerSettings();

        var activeCred = CredentialsManager.ActiveCredential;

        // Existing auth values are kept. Use RefreshAuthParameters to replace them.
        if (PhotonNetwork.AuthValues == null)
        {

            PhotonNetwork.AuthValues = new AuthenticationValues();
            PhotonNetwork.AuthValues.AuthType = CustomAuthenticationType.Custom;
            Obravel.Logger.Log.i("[Connection]  Active creditians {0}", activeCred.LoginInfoKind);

            PhotonNetwork.AuthValues.UserId = activeCred.LoginId;
            PhotonNetwork.AuthValues.AuthGetParameters = activeCred.Auth.ToString();
            PhotonNetwork.AuthValues.Token = null;
        }

        Obravel.Logger.Log.i("[Connection] AuthGetParameters set - " + !string.IsNullOrEmpty(PhotonNetwork.AuthValues.AuthGetParameters));
        Obravel.Logger.Log.i("[Connection]  ConnectToMaster address Address {0}, port {1}, appId {2}, version {3}", PhotonNetwork.PhotonServerSettings.ServerAddress, PhotonNetwork.PhotonServerSettings.ServerPort,
            PhotonNetwork.PhotonServerSettings.AppID, Common.Constants.VersionConstants.Version);
    }

    void OnConnectedToPhoton()
    {
        Obravel.Logger.Log.i("[Connection]  OnConnectedToPhoton");
    }

    void OnCustomAuthenticationFailed(string debugMessage)
    {
        Obravel.Logger.Log.e("[Connection]  OnCustomAuthenticationFailed {0}", debugMessage);
        FailConnect(true, "OnCustomAuthenticationFailed: " + debugMessage);
    }

    /// <summary>
    /// The token Photon returns is saved as the user secret, and then the one parked action runs
    /// and is cleared.
    /// </summary>
    void OnConnectedToMaster()
    {
        Obravel.Logger.Log.w("[Connection] PhotonNetwork.AuthValues.Token received {0}", !string.IsNullOrEmpty(PhotonNetwork.AuthValues.Token));
        LocalUserData.UserSecret = PhotonNetwork.AuthValues.Token;

        Obravel.Logger.Log.i("[Connection] OnConnectedToMaster {0}", PhotonNetwork.connected);
        _state = State.Normal;

        if (_onConnectToMaster != null)
        {
            _onConnectToMaster();
            _onConnectToMaster = null;
        }
    }

    void OnJoinedLobby()
    {
        Obravel.Logger.Log.i("[Connection] OnJoinLobby. PhotonNetwork.lobby: {0}.", PhotonNetwork.lobby, PhotonNetwork.room != null ? PhotonNetwork.room.PlayerCount : 0);

        if (PhotonNetwork.room != null && PhotonNetwork.room.PlayerCount == 1)
        {
            Debug.Log("We load the 'Room for 1' ");
        }
    }

    void OnLeftLobby()
    {
        Obravel.Logger.Log.i("[Connection] OnLeftLobby. PhotonNetwork.room: {0}.", PhotonNetwork.lobby);
    }

    void OnCreatedRoom()
    {
        Obravel.Logger.Log.i("[Connection] OnCreatedRoom. Room {0}.", PhotonNetwork.room.Name);
    }

    /// <summary>
    /// The first join after a connect syncs with the server before completing. Once _beSync is set,
    /// later joins complete right away.
    /// </summary>
    void OnJoinedRoom()
    {
        Obravel.Logger.Log.i("[Connection] OnJoinedRoom. Room {0} {1}.", PhotonNetwork.room.Name, PhotonNetwork.room.PlayerCount);

        _roomName = PhotonNetwork.room.Name;
        if (_beSync)
        {
            FinisConnection();
        }
        else RequestHelper.SyncInfoWithServer(FinisConnection, (errorCode) =>
        {
            Obravel.Logger.Log.i("[Connection] FailRequest  code: {0}",(Common.Operations.CustomErrorCode)errorCode);
            FailConnect(true, "[Connection] FailRequest: "+errorCode);
        });
    }

    /// <summary>
    /// Leaving a room takes the client back to the master server, so the leave callback is parked
    /// to run on the next OnConnectedToMaster.
    /// </summary>
    void OnLeftRoom()
    {
        Obravel.Logger.Log.i("[Connection] OnLeftRoom. {0}.", PhotonNetwork.connectionStateDetailed);
        if (_onLeftRoom != null)
        {
            _onConnectToMaster = _onLeftRoom;
            _onLeftRoom = null;
        }
    }

    /// <summary>
    /// wasLogout is read before the callback runs, because a callback such as the one from
    /// ConnectToMaster sets _state back to Connecting. Reading it afterwards would report a planned
    /// reconnect as a failure.
    /// </summary>
    void OnDisconnectedFromPhoton()
    {
        Obravel.Logger.Log.i("[Connection] OnDisconnectedFromPhoton. Connection tries done {0}, current instance state {1}, connection required.", currentTryConnection, _state);
        bool wasLogout = _state == State.Logout;
        if (_onDisconnect != null)
        {

            _onDisconnect();
            _onDisconnect = null;
        }
        
        if (!wasLogout)
        {
            FailConnect(true, "On Disconnected");
        }
    }

    /// <summary>
    /// Sets Logout first. FailConnect then sets ConnectionError, which is reset to Logout at the
    /// end, so a following OnDisconnectedFromPhoton won't report the failure a second time.
    /// </summary>
    void OnConnectionFail(DisconnectCause cause)
    {
        _state = State.Logout;
        Obravel.Logger.Log.w("[Connection] OnConnectionFail cause:{0} ", cause);
        switch (cause)
        {
            case DisconnectCause.ExceptionOnConnect:
                ExceptionOnConnect();
                break;
            // A client-side timeout is reported with fullConnectionLost false, while every other
            // cause except the exception case passes true.
            case DisconnectCause.DisconnectByClientTimeout:
                FailConnect(false, "DisconnectByClientTimeout");
                break;
            case DisconnectCause.DisconnectByServerTimeout:
                FailConnect(true, "DisconnectByServerTimeout");
                break;
            default:
                FailConnect(true, "ConnectionFail: " + cause);
                break;
        }
        if (_state == State.ConnectionError)
            _state = State.Logout;
    }
    void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        OnConnectionFail(cause);
    }

    /// <summary>
    /// A full room ends the attempt, and no random match leads to creating a visible room. Any
    /// other code retries JoinOrCreateRoom, which is bounded by joinCounter.
    /// </summary>
    void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        Obravel.Logger.Log.w("[Connection] OnPhotonJoinRoomFailed code:{0} msg {1}", codeAndMsg[0], codeAndMsg[1]);

        var code = Int32.Parse(codeAndMsg[0].ToString());

        if (code == (short)ErrorCode.GameFull)
        {
            FailConnect(true, "[Connection] FullGame");
        }
        else if (code == (short)ErrorCode.NoRandomMatchFound)
        {
            CreateRandom();
        }
        else JoinOrCreateRoom();
    }

    /// <summary>
    /// Random join failures share the handling of named joins, so NoRandomMatchFound leads to
    /// CreateRandom.
    /// </summary>
    void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        Obravel.Logger.Log.w("[Connection] OnPhotonRandomJoinFailed code:{0} msg {1}", codeAndMsg[0], codeAndMsg[1]);
        OnPhotonJoinRoomFailed(codeAndMsg);
    }

    /// <summary>
    /// If the named room already exists, it is joined directly. Other errors go back through the
    /// counted JoinOrCreateRoom.
    /// </summary>
    void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        Obravel.Logger.Log.w("[Connection] OnPhotonCreateRoomFailed code:{0} msg {1}", codeAndMsg[0], codeAndMsg[1]);

        var code = Int32.Parse(codeAndMsg[0].ToString());

        if (code == (short)ErrorCode.GameIdAlreadyExists)
        {
            PhotonNetwork.JoinRoom(_roomName);
        }
        else JoinOrCreateRoom();
    }

    /// <summary>
    /// Only logs. It is virtual so subclasses can react to players joining the room.
    /// </summary>
    protected virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (newPlayer == null)
        {
            Obravel.Logger.Log.e("[Connection] OnPhotonPlayerConnected fail null player");
            return;
        }

        Obravel.Logger.Log.i("[Connection] New player connected: " + newPlayer.NickName + ", players: " + PhotonNetwork.room.PlayerCount + ", online: " + PhotonNetwork.countOfPlayers);
    }

    protected virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (otherPlayer == null)
            return;

        Obravel.Logger.Log.i("[Connection] Player disconnected from the room: " + otherPlayer.NickName + ", players: " + PhotonNetwork.room.PlayerCount + ", online: " + PhotonNetwork.countOfPlayers);
    }

    /// <summary>
    /// Sets ConnectionError and reports through the current _onFail. The boolean tells the caller
    /// whether the whole connection was lost, not just the room step.
    /// </summary>
    void FailConnect(bool fullConnectionLost, string message)
    {
        Obravel.Logger.Log.i("[Connection] FailConnect  room: {0}",_roomName);
        _state = State.ConnectionError;
        if (_onFail != null)
        {
            _onFail(fullConnectionLost, message);
        }
    }

    /// <summary>
    /// Called only for DisconnectCause.ExceptionOnConnect, and _state stays Logout.
    /// </summary>
    void ExceptionOnConnect()
    {
        if (_onConnectException != null)
        {
            _onConnectException();
        }
    }

    /// <summary>
    /// Values are explicit, so the serialized _state field keeps its meaning if entries are
    /// reordered.
    /// </summary>
    enum State
    {
        NotDefined = 0,
        Connecting = 1,
        Normal = 2,
        ConnectionError = 3,
        Logout = 4,
        Disconnected = 5,
    }
}
