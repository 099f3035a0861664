// The start's connect-and-login chain (credentials, storage sync, connect, user sync) through the game's own classes, against the
// game server stand-in serving a player file and a data file of the test's own.
using System;
using System.IO;
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Types;
using GameServer;
using Obravel.Storage;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the start's login chain by hand, in the order the game uses: credentials, the data sync,
/// the room connection, and then a request on the joined connection. Each step is awaited with
/// Player.RunUntil under a limit and checked before the next one. Every instance gets its own
/// temporary directory as Player.PersistentDataPath. The constructor sets it after Player.Reset,
/// and Dispose disconnects, stops the server, resets Player, restores the old path and deletes the
/// directory.
/// </summary>
public class ConnectionTests : IDisposable
{
    /// <summary>
    /// The Failures map makes the server refuse GetClientData with the named error, which is
    /// checked at the end of the test.
    /// </summary>
    private const string PlayerFile = @"{
        ""UserId"": 7, ""ManagerName"": ""Ada Stone"", ""GymName"": ""Cellar Club"", ""Nationality"": 2,
        ""CountableItems"": { ""dto"": ""CountableItemDTO"", ""items"": [ { ""BaseItemId"": 1000, ""Count"": 1234 }, { ""BaseItemId"": 1001, ""Count"": 56 } ] },
        ""Failures"": { ""GetClientData"": ""GetClientDataFailed"" } }";

    /// <summary>
    /// A data file at version 3 with two gym-type rows; their EN names are what the grid returns
    /// after the sync.
    /// </summary>
    private const string DataFile = @"{ ""Version"": 3, ""Tables"": { ""GymTypeGSI"": { ""Rows"": {
        ""1"": { ""Tier"": 1, ""Name"": { ""EN"": ""Garage Gym"" } }, ""2"": { ""Tier"": 2, ""Name"": { ""EN"": ""City Gym"" } } } } } }";

    private readonly string _oldDataPath = Player.PersistentDataPath;
    /// <summary>
    /// A new GUID per instance keeps tests that run apart from one another from sharing a
    /// directory.
    /// </summary>
    private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "mma-tests-" + Guid.NewGuid().ToString("N"));

    public ConnectionTests()
    {
        Player.Reset();
        Directory.CreateDirectory(_dataPath);
        Player.PersistentDataPath = _dataPath;
    }

    public void Dispose()
    {
        // The network is disconnected before the server stops, and Player is reset before the
        // saved path is put back.
        PhotonNetwork.Disconnect();
        Server.Stop();
        Player.Reset();
        Player.PersistentDataPath = _oldDataPath;
        Directory.Delete(_dataPath, true);
    }

    [Fact]
    public void GuestLogsInJoinsItsRoomAndGetsItsUserAndTheServedTables()
    {
        Server.Start(Write("player.json", PlayerFile), Write("storage.json", DataFile));
        LogWriter.Initialize(false, null); // as LoadingManager.Awake does

        bool inited = false;
        CredentialsManager.Init(() => inited = true);
        // RunUntil returns whether the condition became true within the limit, so a false result
        // fails the step instead of hanging.
        Assert.True(Player.RunUntil(() => inited, 10));

        // Storage and connection as LoadingManager.LoadStorage and Connect do.
        bool synced = false, syncFailed = false;
        Storage.Language = LocalizationHelper.GetStorageLanguage();
        StorageClient.Initialize();
        StorageClient.SyncWithServer(() => synced = true, () => syncFailed = true, null, new UniRx.Progress<float>(p => { }));
        Assert.True(Player.RunUntil(() => synced || syncFailed, 20));
        // Either flag ends the wait, so this assert tells a failed sync apart from a finished one.
        Assert.True(synced);
        Assert.Equal(3, StorageClient.Version);
        Assert.Equal(new[] { "Garage Gym", "City Gym" }, Storage.GetGrid<GymTypeGSI>().Values.Values.Select(g => g.Name));

        bool joined = false;
        string failure = null;
        // The three callbacks are success, loss with a message, and an exception; only the success
        // leaves failure null.
        Connection.Instance.ConnectToRoom(AccountState.RoomName, () => joined = true, (lost, message) => failure = message, () => failure = "exception");
        Assert.True(Player.RunUntil(() => joined || failure != null, 10));
        Assert.Null(failure);
        Assert.Equal(AccountState.RoomName, PhotonNetwork.room.Name);

        // The guest credential authenticated: its device token as the user id and its auth data; the server's token is kept.
        string token = LocalUserData.DeviceToken;
        Assert.Contains(Server.Log, line => line.Contains("Photon.Authenticate") && line.Contains("225: " + token) &&
            line.Contains("216: " + (byte)LoginInfoKind.Guest + "|" + token + "|" + token + "|"));
        Assert.NotEmpty(LocalUserData.UserSecret);

        // Gold and Tokens are read from the served CountableItems 1000 and 1001, giving 1234 and
        // 56.
        Assert.Equal(new object[] { 7L, "Ada Stone", "Cellar Club", (byte)2, 1234, 56 }, new object[] { AccountState.User.Id,
            AccountState.User.ManagerName, AccountState.User.GymName, AccountState.User.NationalityID, AccountState.User.Gold.Count, AccountState.User.Tokens.Count });

        short? failCode = null;
        CustomNetwork.Operations.GetClientDataOp.SendRequest(response => failCode = 0, new GetClientDataRequest(), code => failCode = code, null);
        Assert.True(Player.RunUntil(() => failCode != null, 10));
        // The failure name from the player file comes back as the matching CustomErrorCode, not as
        // a success.
        Assert.Equal((short)CustomErrorCode.GetClientDataFailed, failCode);
    }

    private string Write(string name, string text)
    {
        // Files are written inside the test's own directory, which Dispose deletes with everything
        // in it.
        string path = Path.Combine(_dataPath, name);
        File.WriteAllText(path, text);
        return path;
    }
}
