// The operations layer as the program drives it: CustomNetwork.Operations.XOp.SendRequest -> PhotonNetwork.networkingPeer.OpCustom
// -> a responder of the test's own on the Photon stand-in's InProcessServer -> PhotonPeerListener on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Operations;
using Common.Operations.CustomOperations;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using Common.Types;
using ExitGames.Client.Photon;
using Obravel.Operations.CustomOperations;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a fresh instance per test, so each test gets its own connected client against the
/// in-process server, set up in the constructor and torn down in Dispose.
/// </summary>
public class OperationsTests : StorageFixture, IDisposable
{
    /// <summary>
    /// The address and port pair ties Listen, the client's ServerSettings and Close to the same
    /// in-process server.
    /// </summary>
    private const string Address = "operations-tests";
    private const int Port = 5055;

    /// <summary>
    /// Read at construction so Dispose can put the static settings back for later tests.
    /// </summary>
    private readonly ServerSettings _oldSettings = PhotonNetwork.PhotonServerSettings;
    /// <summary>
    /// The parameters last sent under each operation code; a second request with the same code
    /// overwrites the first.
    /// </summary>
    private readonly Dictionary<byte, Dictionary<byte, object>> _sent = new Dictionary<byte, Dictionary<byte, object>>();
    /// <summary>
    /// Canned replies by operation code; a code without one gets an empty OperationResponse.
    /// </summary>
    private readonly Dictionary<byte, OperationResponse> _replies = new Dictionary<byte, OperationResponse>();

    /// <summary>
    /// The server listens before the client is pointed at it and connects; RunUntil then pumps
    /// frames until connected, and if it gives up, Assert.True fails the constructor and with it
    /// the test.
    /// </summary>
    public OperationsTests()
    {
        Player.Reset();
        InProcessServer.Listen(Address, Port, request =>
        {
            // Records what the client sent before the reply is chosen.
            _sent[request.OperationCode] = request.Parameters;
            OperationResponse reply;
            return _replies.TryGetValue(request.OperationCode, out reply) ? reply : new OperationResponse();
        });
        PhotonNetwork.PhotonServerSettings = new ServerSettings { ServerAddress = Address, ServerPort = Port };
        PhotonNetwork.ConnectUsingSettings("1");
        Assert.True(Player.RunUntil(() => PhotonNetwork.connected, 5));
    }

    /// <summary>
    /// new hides StorageFixture's Dispose, but because this class lists IDisposable again, the
    /// interface call xUnit makes lands here; base.Dispose runs last, after the connection and
    /// server are gone.
    /// </summary>
    public new void Dispose()
    {
        PhotonNetwork.Disconnect();
        InProcessServer.Close(Address, Port);
        PhotonNetwork.PhotonServerSettings = _oldSettings;
        Player.Reset();
        base.Dispose();
    }

    /// <summary>
    /// A later call for the same code replaces the earlier reply, which the failures test uses to
    /// switch UserInfo from an error to an unreadable success.
    /// </summary>
    private void Reply(CustomOperationCode code, Dictionary<byte, object> parameters, short returnCode = 0)
    {
        _replies[(byte)code] = new OperationResponse { ReturnCode = returnCode, Parameters = parameters };
    }

    [Fact]
    public void MembersTravelAsTheDictionaryOfTheirCodesAndComeBackEqual()
    {
        var highscores = new GetHighscoresRequest(HighscoreType.TopGyms, 40, 20, period: 3, myOnly: true);
        var challenge = new StartGymVsGymChallengeRequest(2, new long[] { 7, 9 }, 11);
        var fight = new StartGymVsGymFightResponse(FightResult.BlueWinner, new[] { new CountableItemDTO(1000, 50, 120) });
        // Kept both to check the wire form directly and as the served reply, so the client
        // receives exactly this dictionary.
        Dictionary<byte, object> fightWire = fight.ToDictionary();
        Reply(CustomOperationCode.StartGymVsGymFight, fightWire);

        StartGymVsGymFightResponse received = null;
        // A null handler: these two are sent only so that _sent holds their parameters.
        CustomNetwork.Operations.GetHighscoresOp.SendRequest(null, highscores);
        CustomNetwork.Operations.StartGymVsGymChallengeOp.SendRequest(null, challenge);
        CustomNetwork.Operations.StartGymVsGymFightOp.SendRequest(response => received = response, new StartGymVsGymFightRequest(1, 2, 3));
        // Frames are pumped until the fight reply has been parsed and handed to the lambda.
        Assert.True(Player.RunUntil(() => received != null, 5));

        // Nullables unwrapped, null optional members left out; parsed back through the private setters.
        Dictionary<byte, object> sent = _sent[(byte)CustomOperationCode.GetHighscores];
        // The 40, 20, 3 and true passed above appear under 96, 95, 94 and 93, the byte-sized
        // values going as bytes.
        Assert.Equal(new Dictionary<byte, object> { { 120, (byte)1 }, { 96, 40 }, { 95, (byte)20 }, { 94, (byte)3 }, { 93, true }, { 8, false } }, sent);
        // strict: true also fails if the parsed copy has members the original lacks.
        Assert.Equivalent(highscores, sent.ToDTO<GetHighscoresRequest>(), true);
        sent = _sent[(byte)CustomOperationCode.StartGymVsGymChallenge];
        // The long array travels whole and 11 as a long; the same three codes appear in the gym
        // test's StartGymVsGymChallenge line.
        Assert.Equal(new Dictionary<byte, object> { { 65, new long[] { 7, 9 } }, { 38, 11L }, { 85, (byte)2 } }, sent);
        Assert.Equivalent(challenge, sent.ToDTO<StartGymVsGymChallengeRequest>(), true);

        // Enums go as their value and lists as arrays; both come back as the property's type.
        Assert.Equal((byte)FightResult.BlueWinner, fightWire[60]);
        // The countable items list goes as an array of dictionaries, one per item.
        Assert.IsType<Dictionary<byte, object>[]>(fightWire[179]);
        Assert.Equal(FightResult.BlueWinner, received.FightResult);
        Assert.Equal(fight.CountableItems, received.CountableItems);
    }

    // RequestHelper's user sync: each response's ChangePropertiesDTO reaches PhotonPeerListener.UpdateChangedProperties before OnSuccess.
    [Fact]
    public void SuccessReachesOnSuccessParsedAndItsChangesThePostProcessHandler()
    {
        Reply(CustomOperationCode.UserInfo, new UserInfoResponse(5, "Ada Stone", "Cellar Club", 3, 1, null).ToDictionary());
        Dictionary<byte, object> items = new UserCountableItemsResponse(new[] { new CountableItemDTO(1000, 250) }).ToDictionary();
        var changes = new ChangePropertiesDTO { ChangedCountableItems = new[] { new CountableItemDTO(1001, 7) }.ToDictionaryList() };
        // The change entries are merged into the items response so one reply carries both; Add
        // would throw if a code were already present.
        foreach (var change in changes.ToDictionary())
            items.Add(change.Key, change.Value);
        Reply(CustomOperationCode.UserCountableItems, items);

        bool done = false;
        short? failed = null;
        RequestHelper.SyncInfoWithServer(() => done = true, code => failed = code);
        Assert.True(Player.RunUntil(() => done || failed != null, 5));

        Assert.Null(failed);
        // Gold's 250 comes from the items response and Tokens' 7 only from the merged changes, so
        // 7 proves the changes were applied.
        Assert.Equal(new object[] { 5L, "Ada Stone", 250, 7 },
            new object[] { AccountState.User.Id, AccountState.User.ManagerName, AccountState.User.Gold.Count, AccountState.User.Tokens.Count });
    }

    // A server error reaches OnFail as it came; a response that can't be read fails with the operation's own error code.
    [Fact]
    public void FailuresReachOnFailAsTheirCustomErrorCode()
    {
        // Success adds a marker too, so a wrong success would show up in the list rather than go
        // unnoticed.
        var failures = new List<CustomErrorCode>();
        // An empty reply carrying RecordNotFound as its return code.
        Reply(CustomOperationCode.UserInfo, new Dictionary<byte, object>(), (short)CustomErrorCode.RecordNotFound);
        RequestHelper.SyncInfoWithServer(() => failures.Add(CustomErrorCode.OperationSuccess), code => failures.Add((CustomErrorCode)code));
        Assert.True(Player.RunUntil(() => failures.Count == 1, 5));

        Dictionary<byte, object> unreadable = new UserInfoResponse(5, "Ada Stone", "Cellar Club", 3, 1, null).ToDictionary();
        // A string where UserId is expected makes the response unreadable.
        unreadable[(byte)DataMemberCodes.UserId] = "five";
        Reply(CustomOperationCode.UserInfo, unreadable);
        RequestHelper.SyncInfoWithServer(() => failures.Add(CustomErrorCode.OperationSuccess), code => failures.Add((CustomErrorCode)code));
        Assert.True(Player.RunUntil(() => failures.Count == 2, 5));

        // The server's code passes through unchanged; the unreadable reply reports UserInfoFailed.
        Assert.Equal(new[] { CustomErrorCode.RecordNotFound, CustomErrorCode.UserInfoFailed }, failures);
    }

    /// <summary>
    /// A MonoBehaviour, so the handler belongs to an object Unity can destroy.
    /// </summary>
    private class InfoScreen : MonoBehaviour
    {
        public bool Called;

        public void OnInfo(UserInfoResponse response)
        {
            Called = true;
        }
    }

    // A screen closed before its answer arrives: CustomBaseOperation drops the handler instead of calling into the destroyed object.
    [Fact]
    public void AnAnswerForADestroyedScreenIsDropped()
    {
        Reply(CustomOperationCode.UserInfo, new UserInfoResponse(5, "Ada Stone", "Cellar Club", 3, 1, null).ToDictionary());
        var screen = new GameObject("screen").AddComponent<InfoScreen>();
        UserInfoOperation operation = CustomNetwork.Operations.UserInfoOp;
        operation.SendRequest(screen.OnInfo, new UserInfoRequest(string.Empty, 0, 0, "device"));
        // DestroyImmediate destroys it at once, before any frame can deliver the reply.
        UnityEngine.Object.DestroyImmediate(screen.gameObject);

        // OnSuccess going null is how the dropped handler shows.
        Assert.True(Player.RunUntil(() => operation.OnSuccess == null, 5));
        Assert.False(screen.Called);
    }

    [Fact]
    public void OperationsRegistersEveryOperationUnderItsOwnCode()
    {
        // Its constructor registers them and ends with ValidateOperations.
        Operations operations = CustomNetwork.Operations;
        // Every public property of Operations is read and cast to IOperation; one that isn't an
        // IOperation would throw and fail the test.
        var registered = typeof(Operations).GetProperties().Select(p => (IOperation)p.GetValue(operations)).ToList();

        // 98 distinct operation codes among the properties.
        Assert.Equal(98, registered.Select(op => op.OperationCode).Distinct().Count());
        // Each type's name must be its code's CustomOperationCode name followed by Operation.
        Assert.All(registered, op => Assert.Equal(op.GetType().Name, (CustomOperationCode)op.OperationCode + "Operation"));
    }
}
