// The program's start, run as a person runs it: the first scene's managers load the player's gym from the game server stand-in and
// open the main screen; a second run starts from the storage and player prefs that the first one saved; the hub's buttons and the
// handlers that prefabs wire are reached through the start's own commands.
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Every hub label the start tests read sits under this path.
    /// </summary>
    private const string Main = "UI Root/Main_Bundle/screensScrollView/Main/";

    [Fact]
    public void StartLoadsThePlayersGymOntoTheMainScreenAndAgainFromWhatItSaved()
    {
        using (var game = new Game())
        {
            // The first run has nothing saved yet, so it loads the gym from the game server.
            string first = game.Run();
            Assert.Contains("Screens/Splash/loading_finishing", first);
            Assert.Contains("/Main/gymNameLabel \"Iron Den\"", first);
            Assert.Contains("/Main/goldLabel \"5,000\"", first);
            Assert.Contains("/Main/rosterLabel \"2/4\"", first);
            Assert.Contains("[GameServer] RestingFighters", first);

            // The same Game runs again and starts from the storage and player prefs that the first
            // run left behind.
            string second = game.Run();
            // The sync asks with the storage version saved by the first run and receives an empty
            // 200 answer.
            Assert.Matches(@"GET /SyncStorage\?version=\d+ +-> 200 \(0 bytes\)", second);
            Assert.Contains("/Main/gymNameLabel \"Iron Den\"", second);
            // The device token sent in Authenticate must come back from what the first run saved,
            // not be made anew.
            Assert.Equal(DeviceToken(first), DeviceToken(second));
        }
    }

    [Fact]
    public void HubOpensTheShopWhoseMenuTileOpensEquipmentAndTheBackButtonReturns()
    {
        const string Tile = "UI Root/Shop_IndexFirst_Bundle/screensScrollView/Shop_IndexFirst/Grid/BigSelect_Screens/Titles/equipment";
        using (var game = new Game())
        {
            string log = game.Run("click " + Main + "shopButton", "wait 1", "call " + Tile + " Click", "call " + Tile + " AnimationFinished ButtonReleased",
                "wait 1", "screen", "call UI Root/TitleWithCross OnBackButton", "wait 1", "screen");
            // Index 2 holds the dump taken on the equipment screen, and index 3 the one taken
            // after the back button.
            string[] screens = log.Split("--- screen ---");
            Assert.Contains("TitleWithCross/Title \"Screens/Titles/equipment\"", screens[2]);
            Assert.Contains("Shop_EquipmentCategories", screens[2]);
            Assert.Contains("TitleWithCross/Title \"Screens/Titles/shop\"", screens[3]);
            Assert.DoesNotContain("Shop_EquipmentCategories", screens[3]);
        }
    }

    private static string DeviceToken(string log)
    {
        // This is parameter 225 of the first Authenticate (230) call. The lazy match cannot cross
        // a line, so it stops at that call's own 225 key.
        return Regex.Match(log, @"Photon\.Authenticate \(230\) \{.*?225: ([^,]+),").Groups[1].Value;
    }
}
