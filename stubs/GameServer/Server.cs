// Plain stand-in for the game's servers: answers operations from a readable player file, serves storage built from a readable data file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Types;
using ExitGames.Client.Photon;
using Obravel.Operations.DataTransferObjects;

namespace GameServer
{
    public static class Server
    {
        static readonly object gate = new object();
        static PlayerFile player;
        static StorageEndpoints http;
        static PhotonSettings.ConnectSettings settings;

        public static readonly List<string> Log = new List<string>();

        // The data files beside the program, or the folder that MMA_SERVER_DATA names (a test's own player).
        public static string DefaultDataFolder
        {
            get { return Environment.GetEnvironmentVariable("MMA_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "GameServerData"); }
        }

        // Listens where the game's settings file points: Photon operations in process, the status and storage-sync endpoints over HTTP.
        public static void Start(string playerFile = null, string dataFile = null)
        {
            Stop();
            settings = PhotonSettings.GetPhotonServerSettings();
            player = new PlayerFile(playerFile ?? Path.Combine(DefaultDataFolder, "player.json"));
            http = new StorageEndpoints(settings, StorageBuilder.Build(dataFile ?? Path.Combine(DefaultDataFolder, "storage.json")), player.Status);
            InProcessServer.Listen(settings.ServerAddress, settings.ServerPort, Handle);
            Write("started on {0}:{1}, {2}, {3}", settings.ServerAddress, settings.ServerPort, settings.StatusURL, settings.StorageURL);
        }

        public static void Stop()
        {
            if (settings == null)
                return;
            InProcessServer.Close(settings.ServerAddress, settings.ServerPort);
            http.Stop();
            settings = null;
        }

        internal static void Write(string format, params object[] args)
        {
            string line = "[GameServer] " + string.Format(format, args);
            lock (gate) Log.Add(line);
            Console.WriteLine(line);
        }

        static OperationResponse Handle(OperationRequest request)
        {
            string name = OperationName(request.OperationCode);
            var response = new OperationResponse { OperationCode = request.OperationCode };
            var events = new List<EventData>();
            short failure;
            if (player.TryGetFailure(name, out failure))
                response.ReturnCode = failure;
            else
                response.Parameters = Answer(request, name, events, out response.ReturnCode);
            Write("{0} ({1}) {2} -> {3} {4}", name, request.OperationCode, Format(request.Parameters), response.ReturnCode, Format(response.Parameters));
            foreach (EventData raised in events)
            {
                Write("event {0} ({1}) {2}", Enum.GetName(typeof(CustomEventCode), raised.Code) ?? raised.Code.ToString(), raised.Code, Format(raised.Parameters));
                InProcessServer.RaiseEvent(settings.ServerAddress, settings.ServerPort, raised);
            }
            return response;
        }

        static Dictionary<byte, object> Answer(OperationRequest request, string name, List<EventData> events, out short returnCode)
        {
            returnCode = 0;
            switch (request.OperationCode)
            {
                case OperationCode.Authenticate:
                    // Custom authentication: any credential is taken; the client gets a fresh token.
                    return DataMemberMapper.ToDictionary(new AuthenticateResponse { Secret = Guid.NewGuid().ToString("N") });
                case OperationCode.CreateGame:
                case OperationCode.JoinGame:
                case OperationCode.JoinRandomGame:
                    object roomName;
                    request.Parameters.TryGetValue(255, out roomName);
                    return new Dictionary<byte, object> { { 255, roomName ?? "room_" + Guid.NewGuid().ToString("N") } };
                case OperationCode.Leave:
                    return new Dictionary<byte, object>();
            }
            // CheckAccount carries GetAccountInfoRequest's credential: its answer is for the account of that login.
            string typeName = request.OperationCode == (byte)OperationCodeCustom.CheckAccount ? "GetAccountInfo" : name;
            Dictionary<string, object> values = PlayerFile.RequestValues(typeName + "Request", request.Parameters);
            object credential;
            if (values.TryGetValue("ClientAuthenticationParams", out credential) && credential != null)
                values["LoginId"] = new AuthData((string)credential).LoginId;

            player.Keep(name, values);
            Dictionary<byte, object> answer = player.Answer(name, typeName + "Response", values, out returnCode);
            if (returnCode == 0)
                events.AddRange(player.Events(name, values));
            return answer;
        }

        static string OperationName(byte code)
        {
            switch (code)
            {
                case OperationCode.Authenticate: return "Photon.Authenticate";
                case OperationCode.CreateGame: return "Photon.CreateGame";
                case OperationCode.JoinGame: return "Photon.JoinGame";
                case OperationCode.JoinRandomGame: return "Photon.JoinRandomGame";
                case OperationCode.Leave: return "Photon.Leave";
            }
            return Enum.GetName(typeof(CustomOperationCode), code) ?? Enum.GetName(typeof(OperationCodeCustom), code) ?? code.ToString();
        }

        static string Format(object value)
        {
            if (value is string || !(value is IEnumerable))
                return value == null ? "null" : value.ToString();
            if (value is IDictionary)
            {
                var entries = new List<string>();
                foreach (DictionaryEntry e in (IDictionary)value)
                    entries.Add(e.Key + ": " + Format(e.Value));
                return "{" + string.Join(", ", entries) + "}";
            }
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        }
    }
}
