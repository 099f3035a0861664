// Stand-in for Photon's client library (ExitGames.Client.Photon): operation and event messages, Hashtable and the peer, carried in process.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Reading a missing key throws KeyNotFoundException here, as a Dictionary does; Photon's
    /// Hashtable returns null instead.
    /// </summary>
    public class Hashtable : Dictionary<object, object>
    {
    }

    public class OperationRequest
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte parameterCode]
        {
            get { object value; Parameters.TryGetValue(parameterCode, out value); return value; }
            set { Parameters[parameterCode] = value; }
        }

        public override string ToString()
        {
            return string.Format("OperationResponse {0}: ReturnCode: {1}.", OperationCode, ReturnCode);
        }
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;
    }

    public interface IPhotonPeerListener
    {
        void OnOperationResponse(OperationResponse operationResponse);

        void OnEvent(EventData eventData);
    }

    public class OperationCode
    {
        public const byte Authenticate = 230;
        public const byte JoinGame = 226;
        public const byte CreateGame = 227;
        public const byte JoinRandomGame = 225;
        public const byte Leave = 254;
    }

    internal static class ParameterCode
    {
        public const byte RoomName = 255;
        public const byte Secret = 221;
        public const byte AppVersion = 220;
        public const byte AppId = 224;
        public const byte UserId = 225;
        public const byte ClientAuthenticationType = 217;
        public const byte ClientAuthenticationParams = 216;
    }

    // The in-process wire: a server stand-in listens on an address and port; operations sent there get its answer, and the events
    // it raises there reach every client connected to it.
    public static class InProcessServer
    {
        static readonly Dictionary<string, Func<OperationRequest, OperationResponse>> handlers = new Dictionary<string, Func<OperationRequest, OperationResponse>>();
        static readonly Dictionary<string, Action<EventData>> clients = new Dictionary<string, Action<EventData>>();

        public static void Listen(string address, int port, Func<OperationRequest, OperationResponse> handler)
        {
            lock (handlers) handlers[address + ":" + port] = handler;
        }

        public static void Close(string address, int port)
        {
            lock (handlers) handlers.Remove(address + ":" + port);
        }

        public static Func<OperationRequest, OperationResponse> Find(string address, int port)
        {
            Func<OperationRequest, OperationResponse> handler;
            lock (handlers) handlers.TryGetValue(address + ":" + port, out handler);
            return handler;
        }

        public static void Join(string address, int port, Action<EventData> onEvent)
        {
            lock (clients) clients[address + ":" + port] = (Action<EventData>)Delegate.Combine(Clients(address, port), onEvent);
        }

        public static void Leave(string address, int port, Action<EventData> onEvent)
        {
            lock (clients) clients[address + ":" + port] = (Action<EventData>)Delegate.Remove(Clients(address, port), onEvent);
        }

        public static void RaiseEvent(string address, int port, EventData eventData)
        {
            Action<EventData> onEvent;
            lock (clients) onEvent = Clients(address, port);
            if (onEvent != null)
                onEvent(eventData);
        }

        static Action<EventData> Clients(string address, int port)
        {
            Action<EventData> onEvent;
            clients.TryGetValue(address + ":" + port, out onEvent);
            return onEvent;
        }
    }

    public class PhotonPeer
    {
        public int RoundTripTime { get; protected set; }

        protected Func<OperationRequest, OperationResponse> server;

        /// <summary>
        /// sendReliable, channelId and encrypt are ignored, and the request runs at once on the
        /// in-process handler, so RoundTripTime is just the duration of that call; Photon queues
        /// the operation and sends and answers it during later Service calls.
        /// </summary>
        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId, bool encrypt)
        {
            if (server == null)
                return false;
            var request = new OperationRequest { OperationCode = customOpCode, Parameters = customOpParameters ?? new Dictionary<byte, object>() };
            var started = DateTime.UtcNow;
            OperationResponse response = server(request);
            RoundTripTime = (int)(DateTime.UtcNow - started).TotalMilliseconds;
            response.OperationCode = customOpCode;
            Deliver(response);
            return true;
        }

        protected virtual void Deliver(OperationResponse response)
        {
        }
    }
}
