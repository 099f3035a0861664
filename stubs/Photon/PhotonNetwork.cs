// Stand-in for Photon PUN classic (global namespace): PhotonNetwork and its types, carrying operations to an in-process server stand-in.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected
}

public enum ClientState
{
    PeerCreated,
    Authenticating,
    ConnectedToMaster,
    Joining,
    Joined,
    Leaving,
    Disconnected
}

public enum DisconnectCause
{
    ExceptionOnConnect,
    DisconnectByClientTimeout,
    DisconnectByServerTimeout,
    InvalidAuthentication
}

public class ErrorCode
{
    public const int GameIdAlreadyExists = 32766;
    public const int GameFull = 32765;
    public const int NoRandomMatchFound = 32760;
    public const int CustomAuthenticationFailed = 32755;
}

public enum CustomAuthenticationType : byte
{
    Custom = 0,
    None = byte.MaxValue
}

public class AuthenticationValues
{
    public CustomAuthenticationType AuthType = CustomAuthenticationType.None;
    public string AuthGetParameters;
    public string UserId;
    public string Token;
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsOpen = true;
    public bool IsVisible = true;
    public int EmptyRoomTtl;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
    public string Name = string.Empty;

    public override string ToString()
    {
        return string.Format("lobby '{0}'", Name);
    }
}

public class Room
{
    public string Name { get; internal set; }
    public int PlayerCount { get; internal set; }

    public override string ToString()
    {
        return string.Format("Room: '{0}' {1} players", Name, PlayerCount);
    }
}

public class PhotonPlayer
{
    public string NickName = string.Empty;
}

public class ServerSettings
{
    public string ServerAddress = string.Empty;
    public int ServerPort = 5055;
    public string AppID = string.Empty;
}

public partial class NetworkingPeer : PhotonPeer
{
    readonly List<IPhotonPeerListener> listeners = new List<IPhotonPeerListener>();
    Action<OperationResponse> pending;
    ServerSettings joined;

    public ClientState State = ClientState.PeerCreated;
    public Room CurrentRoom;

    public void AddListener(IPhotonPeerListener listener)
    {
        listeners.Add(listener);
    }

    internal bool Connect(ServerSettings settings, string appVersion, AuthenticationValues auth)
    {
        if (PhotonNetwork.connected || State == ClientState.Authenticating)
            return false;

        State = ClientState.Authenticating;
        server = InProcessServer.Find(settings.ServerAddress, settings.ServerPort);
        if (server == null)
        {
            Post(() =>
            {
                State = ClientState.Disconnected;
                SendMonoMessage("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
            });
            return true;
        }

        joined = settings;
        InProcessServer.Join(settings.ServerAddress, settings.ServerPort, OnServerEvent);
        Post(() => SendMonoMessage("OnConnectedToPhoton"));
        var parameters = new Dictionary<byte, object>
        {
            { ParameterCode.AppId, settings.AppID },
            { ParameterCode.AppVersion, appVersion }
        };
        if (auth != null)
        {
            if (auth.UserId != null) parameters[ParameterCode.UserId] = auth.UserId;
            if (auth.AuthType != CustomAuthenticationType.None)
            {
                parameters[ParameterCode.ClientAuthenticationType] = (byte)auth.AuthType;
                if (auth.AuthGetParameters != null) parameters[ParameterCode.ClientAuthenticationParams] = auth.AuthGetParameters;
            }
            if (!string.IsNullOrEmpty(auth.Token)) parameters[ParameterCode.Secret] = auth.Token;
        }
        return Send(OperationCode.Authenticate, parameters, response =>
        {
            if (response.ReturnCode == 0)
            {
                if (auth != null && response[ParameterCode.Secret] is string)
                    auth.Token = (string)response[ParameterCode.Secret];
                State = ClientState.ConnectedToMaster;
                SendMonoMessage("OnConnectedToMaster");
                return;
            }
            if (response.ReturnCode == ErrorCode.CustomAuthenticationFailed)
                SendMonoMessage("OnCustomAuthenticationFailed", response.DebugMessage);
            else
                SendMonoMessage("OnConnectionFail", DisconnectCause.InvalidAuthentication);
            Disconnect();
        });
    }

    internal void Disconnect()
    {
        if (State == ClientState.Disconnected || State == ClientState.PeerCreated)
            return;
        State = ClientState.Disconnected;
        CurrentRoom = null;
        server = null;
        if (joined != null)
            InProcessServer.Leave(joined.ServerAddress, joined.ServerPort, OnServerEvent);
        joined = null;
        Post(() => SendMonoMessage("OnDisconnectedFromPhoton"));
    }

    internal bool EnterRoom(byte operationCode, string roomName, string failMessage)
    {
        if (State != ClientState.ConnectedToMaster)
            return false;

        State = ClientState.Joining;
        var parameters = new Dictionary<byte, object>();
        if (!string.IsNullOrEmpty(roomName)) parameters[ParameterCode.RoomName] = roomName;
        return Send(operationCode, parameters, response =>
        {
            if (response.ReturnCode != 0)
            {
                State = ClientState.ConnectedToMaster;
                SendMonoMessage(failMessage, new object[] { response.ReturnCode, response.DebugMessage });
                return;
            }
            State = ClientState.Joined;
            // PlayerCount is set to 1 and nothing updates it afterwards, while PUN keeps it in
            // step with the players in the room.
            CurrentRoom = new Room { Name = response[ParameterCode.RoomName] as string ?? roomName ?? Guid.NewGuid().ToString(), PlayerCount = 1 };
            if (operationCode == OperationCode.CreateGame)
                SendMonoMessage("OnCreatedRoom");
            SendMonoMessage("OnJoinedRoom");
        });
    }

    internal bool LeaveRoom()
    {
        if (State != ClientState.Joined)
            return false;

        State = ClientState.Leaving;
        return Send(OperationCode.Leave, new Dictionary<byte, object>(), response =>
        {
            CurrentRoom = null;
            State = ClientState.ConnectedToMaster;
            SendMonoMessage("OnLeftRoom");
            SendMonoMessage("OnConnectedToMaster");
        });
    }

    bool Send(byte operationCode, Dictionary<byte, object> parameters, Action<OperationResponse> onResponse)
    {
        pending = onResponse;
        bool sent = OpCustom(operationCode, parameters, true, 0, operationCode == OperationCode.Authenticate);
        pending = null;
        return sent;
    }

    protected override void Deliver(OperationResponse response)
    {
        var handle = pending;
        Post(() =>
        {
            if (server == null && response.OperationCode != OperationCode.Authenticate)
                return;
            foreach (var listener in listeners.ToArray())
                listener.OnOperationResponse(response);
            if (handle != null)
                handle(response);
        });
    }

    void OnServerEvent(EventData eventData)
    {
        Post(() =>
        {
            if (server == null)
                return;
            foreach (var listener in listeners.ToArray())
                listener.OnEvent(eventData);
        });
    }

    // Runs an action on the main thread on a later frame (PhotonNetwork.Unity.cs).
    partial void Post(Action action);

    // Calls a PUN callback on every MonoBehaviour that has it (PhotonNetwork.Unity.cs).
    partial void SendMonoMessage(string methodName, params object[] parameters);
}

public static class PhotonNetwork
{
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();

    public static ServerSettings PhotonServerSettings = new ServerSettings();
    public static AuthenticationValues AuthValues;
    /// <summary>
    /// Nothing reads this flag, so setting it false does not hold back responses or events as it
    /// does in PUN.
    /// </summary>
    public static bool isMessageQueueRunning = true;
    public static TypedLobby lobby = TypedLobby.Default;

    public static bool connected
    {
        get
        {
            var state = networkingPeer.State;
            return state == ClientState.ConnectedToMaster || state == ClientState.Joining || state == ClientState.Joined || state == ClientState.Leaving;
        }
    }

    public static ConnectionState connectionState
    {
        get
        {
            if (connected) return ConnectionState.Connected;
            return networkingPeer.State == ClientState.Authenticating ? ConnectionState.Connecting : ConnectionState.Disconnected;
        }
    }

    public static ClientState connectionStateDetailed
    {
        get { return networkingPeer.State; }
    }

    public static Room room
    {
        get { return networkingPeer.CurrentRoom; }
    }

    /// <summary>
    /// Counts only the current room's players and gives 0 outside a room; in PUN this is the number
    /// of players using the application, on the master server and in rooms.
    /// </summary>
    public static int countOfPlayers
    {
        get { return room != null ? room.PlayerCount : 0; }
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        return networkingPeer.Connect(PhotonServerSettings, gameVersion, AuthValues);
    }

    public static void Disconnect()
    {
        networkingPeer.Disconnect();
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        return networkingPeer.EnterRoom(OperationCode.CreateGame, roomName, "OnPhotonCreateRoomFailed");
    }

    public static bool JoinRoom(string roomName)
    {
        return networkingPeer.EnterRoom(OperationCode.JoinGame, roomName, "OnPhotonJoinRoomFailed");
    }

    public static bool JoinRandomRoom()
    {
        return networkingPeer.EnterRoom(OperationCode.JoinRandomGame, null, "OnPhotonRandomJoinFailed");
    }

    /// <summary>
    /// becomeInactive is ignored; in PUN true keeps the player inactive in the room, so it can
    /// return while the room's player TTL allows.
    /// </summary>
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        return networkingPeer.LeaveRoom();
    }
}
