// Training, resting and the gym, as a player reaches them from the main screen: a fighter trained from the hub and from a gym item,
// a finished training's results and its repeat, an early finish for tokens, a resting fighter recovered, the gym designed, items
// and the gold stash collected, a facility bought; then the rules these jobs rest on.
using System.Text.Json.Nodes;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Types;
using I2.Loc;
using UnityEngine;
using Xunit;

/// <summary>
/// Scenario tests build a Game, optionally edit the player's JSON through Player, and run a script
/// of text commands (click, call, tap, drag, swipe, wait, screen). Each Run returns one log that
/// holds the game-server requests, exceptions and screen dumps. The assertions split that log on
/// "--- screen ---", and the indices used here put the dump of the n-th screen command at
/// screens[n+1]. The Rules tests do not start a Game: they fill data tables with Table, Row and
/// Text, then call TS_Guru, GymBoughtItem and GymManager directly.
/// </summary>
public class TrainingTests : StorageFixture
{
    /// <summary>
    /// Main and World end in '/', so child names are appended straight after them; where the object
    /// itself is dumped, the slash is removed with TrimEnd('/').
    /// </summary>
    private const string Main = "UI Root/Main_Bundle/screensScrollView/Main/";
    private const string Training = "UI Root/Training_TrainingScreen_Bundle/screensScrollView/Training_TrainingScreen";
    private const string Design = "UI Root/Design_Inventory_Bundle/screensScrollView/Design_Inventory";
    private const string World = "Managers/GymDesignManager/worldUIroot/";
    private const string Popup = "UI Root/PopupSystem/messagePopup";
    private const string Results = "UI Root/PopupSystem/trainingCompleteWindow";

    /// <summary>
    /// Builds a path relative to the world root for the gym item whose clone is named by the model
    /// number, for tap and drag commands; Item(2) gives
    /// "1(Clone)/itemsParent/2(Clone)/modelParent".
    /// </summary>
    private static string Item(int model)
    {
        return "1(Clone)/itemsParent/" + model + "(Clone)/modelParent";
    }

    [Fact]
    public void TrainsAFighterFromTheHubAndFromAGymItemWhoseTimerThenShows()
    {
        using (var game = new Game().Player(p => p["GymTrainers"]["items"].AsArray().Add(JsonNode.Parse("{ \"StorageTrainerId\": 3, \"Created\": \"now-86400\" }"))))
        {
            // OnTrainClicked is called once before anything is chosen, to bring up the popup that
            // lists what is missing. The script then picks a fighter cell, a training on tab 2, a
            // trainer on tab 3 and an item on tab 4, and only then trains.
            string log = game.Run("click " + Main + "trainingButton", "wait 2", "screen", "call " + Training + " OnTrainClicked", "wait 1", "screen UI Root/PopupSystem",
                "call " + Popup + " OkBtnClicked", "call " + Training + "/ElementsGrid/FighterCellPrefab(Clone)[1] OnGridElementClicked",
                "click " + Training + "/TrainingTabs/grid/tabPrefab[2]", "call " + Training + "/ElementsGrid/TrainingCellPrefab(Clone)[3] OnGridElementClicked",
                "click " + Training + "/TrainingTabs/grid/tabPrefab[3]", "call " + Training + "/ElementsGrid/TrainerCellPrefab(Clone)[2] OnGridElementClicked",
                "screen " + Training + "/ElementsGrid", "click " + Training + "/TrainingTabs/grid/tabPrefab[4]", "call " + Training + "/ElementsGrid/ItemCellPrefab(Clone)[2] OnGridElementClicked",
                "wait 1", "screen " + Training, "call " + Training + " OnTrainClicked", "wait 2", "screen " + World.TrimEnd('/'), "screen " + Main + "goldLabel");
            string[] screens = log.Split("--- screen ---");
            Assert.Contains("tabPrefab[1]/titleLabel \"GAME/TRAINING/FIGHTER\"", screens[2]);
            Assert.Contains("tabPrefab[4]/titleLabel \"GAME/TRAINING/ITEM\"", screens[2]);
            // The regex requires digits followed by the minutes key, so the exact time left in the
            // cell is not fixed by the test.
            Assert.Matches("FighterCellPrefab\\(Clone\\)\\[2\\]/timeLabel \"\\d+ Game/Common/minutes", screens[2]);
            Assert.Matches("ItemCellPrefab\\(Clone\\)\\[1\\]/timeLabel \"\\d+ Game/Common/minutes", screens[5]);
            // The popup lists only trainer, item and training, and the listed strings are the same
            // localization keys that GetMissingComponents returns in the Rules tests.
            Assert.Contains("textLabel \"Screens/Popup/needToSelectMore\\n\\n-Game/Training/trainer\\n-Game/Training/item\\n-Screens/Titles/training\"", screens[3]);
            Assert.Contains("TrainerCellPrefab(Clone)[2]/nameLabel \"Ivan Volkov\"", screens[4]);
            Assert.Contains("totalGold \"60\"", screens[5]);
            Assert.Contains("[GameServer] StartTraining (27) {142: 101, 68: 202, 36: 3, 99: 3}", log);
            Assert.DoesNotContain("Exception", log);
            Assert.Contains("Training[2]/type \"Wrestling\"", screens[6]);
            Assert.Contains("goldLabel \"4,950\"", screens[7]);
        }
        // In this second run, tapping gym item 2 and choosing Train replaces the item-tab step.
        // Every other choice is the same as in the first run.
        using (var game = new Game().Player(p => p["GymTrainers"]["items"].AsArray().Add(JsonNode.Parse("{ \"StorageTrainerId\": 3, \"Created\": \"now-86400\" }"))))
        {
            string log = game.Run("tap " + Item(2), "wait 1", "call " + Main + "itemInterface Train", "wait 2",
                "call " + Training + "/ElementsGrid/FighterCellPrefab(Clone)[1] OnGridElementClicked",
                "click " + Training + "/TrainingTabs/grid/tabPrefab[2]", "call " + Training + "/ElementsGrid/TrainingCellPrefab(Clone)[3] OnGridElementClicked",
                "click " + Training + "/TrainingTabs/grid/tabPrefab[3]", "call " + Training + "/ElementsGrid/TrainerCellPrefab(Clone)[2] OnGridElementClicked",
                "call " + Training + " OnTrainClicked", "wait 2", "screen " + World.TrimEnd('/'));
            Assert.Contains("[GameServer] StartTraining (27) {142: 101, 68: 202, 36: 3, 99: 3}", log);
            Assert.Contains("Training[2]/type \"Wrestling\"", log);
        }
    }

    [Fact]
    public void AFinishedTrainingShowsItsResultsAndRepeatsAndARunningOneFinishesEarlyForTokens()
    {
        // The first training is backdated, so a collect icon appears over the gym and tapping it
        // sends FinishTraining.
        using (var game = new Game().Player(p => p["Trainings"]["items"][0]["Created"] = "now-7200"))
        {
            // AppearDone is called directly to end the results window's appear step before the
            // dump. RepeatClicked must then send StartTraining for the same key-142 value that
            // FinishTraining used.
            string log = game.Run("wait 2", "tap " + World + "CollectIcon_Prefab[1]/myCollider", "wait 2", "call " + Results + " AppearDone", "wait 3",
                "screen " + Results, "call " + Results + " RepeatClicked", "wait 2");
            Assert.Contains("[GameServer] FinishTraining (28) {142: 102}", log);
            Assert.Contains("fighterNameLabel \"Dan Kowalski\"", log);
            Assert.Contains("changeLabel \"+5\"", log);
            Assert.Contains("[GameServer] StartTraining (27) {142: 102, 68: 201, 36: 1, 99: 1}", log);
        }
        // The default player is used here, so item 1 is still busy with its training; Train
        // therefore offers the occupied popup with a token price instead of opening the screen.
        using (var game = new Game())
        {
            string log = game.Run("tap " + Item(1), "wait 1", "call " + Main + "itemInterface Train", "wait 1", "screen UI Root/PopupSystem",
                "call " + Popup + " YesBtnClicked", "wait 2", "screen " + Main + "tokenLabel");
            string[] screens = log.Split("--- screen ---");
            Assert.Contains("textLabel \"Screens/Popup/fighters_occupiedTraining\"", screens[2]);
            Assert.Contains("CurrencyPrice/tokensLabel", screens[2]);
            Assert.Contains("[GameServer] CompleteTraining (37) {142: 102}", log);
            Assert.Contains("tokenLabel \"30\"", screens[3]);
        }
    }

    [Fact]
    public void ARestingFighterShowsItsTimeAndRecoversForTokens()
    {
        // Path to the first fighter row in the roster table; it is both dumped and clicked.
        const string Roster = "UI Root/Roster_Index_Bundle/screensScrollView/Roster_Index/FightersTablePrefab/fighterGrid/fighterItem[1]";
        // Adds a resting entry for fighter 101 with a future finish, so the roster row shows a
        // rest timer.
        using (var game = new Game().Player(p => p["RestingFighters"]["items"].AsArray().Add(JsonNode.Parse("{ \"FighterId\": 101, \"FinishedAt\": \"now+900\" }"))))
        {
            // The swipe moves from the fighter's information page to the skills page, where
            // TrainPressed for a resting fighter asks to recover it for tokens. The popup is then
            // closed with the title cross.
            string log = game.Run("click " + Main + "rosterButton", "wait 2", "screen " + Roster, "click " + Roster, "wait 2", "swipe left", "wait 2",
                "call UI Root/Fighter_Information_Bundle/screensScrollView/Fighter_Skills TrainPressed", "wait 1", "screen UI Root/PopupSystem",
                "call " + Popup + " YesBtnClicked", "wait 2", "screen UI Root/PopupSystem", "call UI Root/TitleWithCross OnCrossClose", "wait 2",
                "screen " + Main + "tokenLabel");
            string[] screens = log.Split("--- screen ---");
            Assert.Contains("statusUpdateWidget/timeLabel \"14 Game/Common/minutes", screens[2]);
            Assert.Contains("textLabel \"Screens/Popup/fighters_recoverConfirm\"", screens[3]);
            Assert.Contains("CurrencyPrice/tokensLabel \"5\"", screens[3]);
            Assert.Contains("[GameServer] CompleteResting (38) {142: 101}", log);
            // After recovery, the popup layer must hold no loading popup that is still waiting for
            // the CompleteResting reply.
            Assert.DoesNotContain("loadingPopup", screens[4]);
            Assert.Contains("tokenLabel \"35\"", screens[5]);
        }
    }

    [Fact]
    public void TheGymIsDesignedItemsPlacedMovedPutAwayAndSold()
    {
        using (var game = new Game())
        {
            // Three design sessions, each ended by SaveAndClose. The first places the inventory
            // item by dragging, moves item 2 and rotates. The second tries to remove everything
            // and is refused, then removes item 2 alone. The third sells an inventory item and
            // taps item 3 to show its info.
            string log = game.Run("click " + Main + "designButton", "wait 2",
                "call " + Design + "/inventory/grid/inventoryItemPrefab OnPressItem", "call " + Design + " OnHoverIn", "drag 1(Clone) 100 -300",
                "call " + Design + " OnBackgroundPressed", "drag " + Item(2) + " 200 0", "call " + Design + " OnBackgroundReleased", "wait 1",
                "call " + Design + " RotateRight", "call " + Design + " SaveAndClose", "wait 2",
                "click " + Main + "designButton", "wait 2", "call " + Design + " RemoveAllPrompt", "wait 1", "call " + Popup + " YesBtnClicked", "wait 1",
                "screen UI Root/PopupSystem", "call " + Popup + " OkBtnClicked",
                "call " + Design + " OnBackgroundPressed", "tap " + Item(2), "call " + Design + " OnBackgroundReleased", "wait 1",
                "call " + Design + " RemoveItem", "call " + Design + " SaveAndClose", "wait 2",
                "click " + Main + "designButton", "wait 2", "call " + Design + "/inventory/grid/inventoryItemPrefab OnPressItem", "call " + Design + " SellItem",
                "wait 1", "screen UI Root/PopupSystem", "call " + Popup + " YesBtnClicked", "wait 2", "call " + Popup + " OkBtnClicked",
                "call " + Design + " SaveAndClose", "wait 2", "tap " + Item(3), "wait 1", "screen " + World + "infoPrefab", "screen " + Main + "goldLabel");
            string[] screens = log.Split("--- screen ---");
            // A single PutGymItem request at save carries one entry for each of items 201, 202 and
            // 203, including the item that was only moved.
            Assert.Contains("[GameServer] PutGymItem (22) {151: [{68: 201, 78: 2, 77: 3, 76: 0, 3: True}, {68: 202, 78: 7, 77: 4, 76: 1, 3: True}, "
                + "{68: 203, 78: 5, 77: 2, 76: 0, 3: True}]}", log);
            // Putting everything away is refused with this popup, because the default player has a
            // training running.
            Assert.Contains("textLabel \"Screens/Popup/item_trainingUsing\"", screens[2]);
            Assert.Contains("[GameServer] UnPutGymItem (23) {114: 202}", log);
            Assert.Contains("textLabel \"Sell Wrestling Mat?\"", screens[3]);
            Assert.Contains("CurrencyPrice/goldLabel \"50\"", screens[3]);
            Assert.Contains("[GameServer] SellGymItem (21) {114: 202}", log);
            Assert.Contains("itemName \"Speed Bag\"", screens[4]);
            Assert.Contains("goldLabel \"5,050\"", screens[5]);
        }
        // One of two speed bags sold: the other is counted alone when the gym is put away into the inventory.
        using (var game = new Game().Player(p =>
        {
            // A second gym item with StorageItemId 3 gives two copies. Clearing the trainings lets
            // RemoveAllPrompt go through here, which the first run refused.
            p["GymItems"]["items"].AsArray().Add(JsonNode.Parse("{ \"Id\": 204, \"StorageItemId\": 3 }"));
            p["Trainings"]["items"].AsArray().Clear();
        }))
        {
            string log = game.Run("click " + Main + "designButton", "wait 2", "call " + Design + "/inventory/grid/inventoryItemPrefab OnPressItem",
                "call " + Design + " SellItem", "wait 1", "call " + Popup + " YesBtnClicked", "wait 2", "call " + Popup + " OkBtnClicked",
                "call " + Design + " RemoveAllPrompt", "wait 1", "call " + Popup + " YesBtnClicked", "wait 1", "screen " + Design + "/inventory");
            Assert.Contains("[GameServer] SellGymItem (21) {114: 203}", log);
            Assert.DoesNotContain("Exception", log);
            // The copy label is matched with nothing quoted after its name, so the one remaining
            // speed bag shows no count text.
            Assert.Contains("inventoryItemPrefab[3]/copyLabel\n", log.Split("--- screen ---")[2]);
        }
    }

    [Fact]
    public void PopularityOfAnItemAndTheGoldStashAreCollectedIntoTheHubsLabels()
    {
        using (var game = new Game())
        {
            // The first wait lets the collect icons and the stash fill before they are tapped.
            // Each tap must send its own request, and GetFromStash carries an empty payload.
            string log = game.Run("wait 4", "tap " + World + "CollectIcon_Prefab[2]/myCollider", "wait 2", "tap " + World + "CollectGoldStash_Prefab/myCollider",
                "wait 2", "screen", "screen " + World.TrimEnd('/'));
            string[] screens = log.Split("--- screen ---");
            Assert.Contains("[GameServer] GymItemGenerate (35) {68: 202}", log);
            Assert.Contains("[GameServer] GetFromStash (43) {}", log);
            Assert.Contains("popularityLabel \"220\"", screens[2]);
            Assert.Contains("goldLabel \"5,500\"", screens[2]);
            Assert.Contains("CollectIcon_Prefab[2]/howMuch \"+100\"", screens[3]);
            Assert.Contains("CollectGoldStash_Prefab/howMuch \"+500\"", screens[3]);
        }

        // An icon over the gym scales with the world camera's zoom: twice the orthographic size, twice the scale.
        Player.Reset();
        // These objects are built by hand outside the Game harness, and Player.Frame advances them
        // one frame at a time.
        var camera = new GameObject("worldUIcam").AddComponent<Camera>();
        camera.orthographic = true;
        var icon = new GameObject("CollectIcon").AddComponent<ScaleToCamera>();
        icon.theCamera = camera;
        Player.Frame();
        // Unity's default orthographic size is 5, so setting 10 between the two frames doubles it;
        // the expected scale is therefore 2.
        camera.orthographicSize = 10f;
        Player.Frame();
        Assert.Equal(2f, icon.transform.localScale.x);
    }

    [Fact]
    public void AFacilityIsRefusedWithoutTheGoldAndBoughtAndSwitchedToWithIt()
    {
        const string Tile = "UI Root/Shop_IndexFirst_Bundle/screensScrollView/Shop_IndexFirst/Grid/BigSelect_Screens/Titles/facilities";
        // Shared purchase script for both runs: open the shop, the facilities tile, City Gym and
        // its info page, buy, then dismiss the resulting popup.
        string[] buy = { "click " + Main + "shopButton", "wait 1", "call " + Tile + " Click", "call " + Tile + " AnimationFinished ButtonReleased", "wait 2",
            "call UI Root/Shop_Facilities_Bundle/screensScrollView/Shop_Facilities/Grid/ShopGym_City Gym OnClickItem", "wait 2",
            "call UI Root/Shop_Item_FacilityInfo_Bundle/screensScrollView/Shop_Item_FacilityInfo OnBuy", "wait 3", "screen UI Root/PopupSystem",
            "call " + Popup + " OkBtnClicked", "wait 3", "screen " + Main.TrimEnd('/') };
        // Only the countable item at index 2 is raised, which is not enough here. The purchase
        // ends in the currency popup, and no BuyGym request is sent.
        using (var game = new Game().Player(p => { p["CountableItems"][2]["Count"] = 600; p["Trainings"]["items"].AsArray().Clear(); }))
        {
            string log = game.Run(buy);
            Assert.Contains("textLabel \"You don't have enough currency for this purchase.\"", log.Split("--- screen ---")[2]);
            Assert.DoesNotContain("[GameServer] BuyGym", log);
        }
        using (var game = new Game().Player(p =>
        {
            // With countable item 0 raised as well, the buy goes through. The canned BuyGym reply
            // then sets BaseItemId 1000 to 5000, which is the value the gold label shows
            // afterwards.
            p["CountableItems"][0]["Count"] = 25000;
            p["CountableItems"][2]["Count"] = 600;
            p["Trainings"]["items"].AsArray().Clear();
            p["Changes"]["BuyGym"]["ChangedCountableItems"] = JsonNode.Parse("[ { \"BaseItemId\": 1000, \"Count\": 5000 } ]");
        }))
        {
            string log = game.Run(buy);
            string[] screens = log.Split("--- screen ---");
            Assert.Contains("[GameServer] BuyGym (17) {85: 2}", log);
            Assert.Contains("[GameServer] ChangeGym (18) {85: 2}", log);
            Assert.Contains("textLabel \"Your gym is now City Gym!\"", screens[2]);
            // The loading log line is pinned exactly as the manager prints it after ChangeGym.
            Assert.Contains("[LoadingManager] Gym SmallBasement loaded: 2(Clone)", log);
            Assert.Contains("rosterLabel \"2/8\"", screens[3]);
            Assert.Contains("goldLabel \"5,000\"", screens[3]);
        }
    }

    #region Rules

    // Trainer 1 teaches types 1 and 2, item 1 serves types 2 and 3: together only type 2, and nothing while the item is in use.
    [Fact]
    public void ATrainingIsCompatibleWithWhatBothTheTrainerAndTheItemTeach()
    {
        // Three training types, each given a name in text column 2; the short 60 passed to each
        // row is not asserted on.
        var types = Table<TrainingTypeGSI>((byte)3);
        Text(Row(types, 1, (short)60), 2, "Boxing");
        Text(Row(types, 2, (short)60), 2, "Kicks");
        Text(Row(types, 3, (short)60), 2, "Wrestling");
        Row(Table<TrainerGSI>((short)1), 1, null, null, null, new byte[] { 1, 2 });
        // The trailing byte array gives item 1 types 2 and 3; the DTO below builds a placed
        // instance of that item.
        Row(Table<ItemGSI>((short)1), 1, null, null, null, null, new[] { new ItemIdCount(1000, 300) }, null, null, null, null, null, new byte[] { 2, 3 });
        var item = new GymBoughtItem(new GymItemDTO(201, 1, 2, 3, 0, 0, 0, 0, true));

        // Type 2 is the only type that both lists share. Without a trainer the list is empty, even
        // though the item alone serves types 2 and 3.
        Assert.Equal(new[] { "Kicks" }, TS_Guru.ListOfCompatibleTrainings(1, item));
        Assert.Empty(TS_Guru.ListOfCompatibleTrainings(null, item));
        // CanItemTeach looks at the item alone, so it accepts type 3, which trainer 1 does not
        // teach.
        Assert.True(TS_Guru.CanItemTeach(item, 3));
        Assert.False(TS_Guru.CanItemTeach(item, 1));

        // Once the item is marked as training, it no longer offers any type, whether alone or
        // together with a trainer.
        item.StartTraining();
        Assert.Empty(TS_Guru.ListOfCompatibleTrainings(1, item));
        Assert.False(TS_Guru.CanItemTeach(item, 3));
    }

    [Fact]
    public void ATrainingNeedsAFighterATrainerAnItemAndATrainingType()
    {
        // The nulls in the first and third positions are reported as missing FIGHTER and ITEM, in
        // that key order; the filled second and fourth arguments are not listed.
        var missing = TS_Guru.GetMissingComponents(null, 1, null, 2);
        Assert.Equal(new[] { TrainingTabsEnum.FIGHTER, TrainingTabsEnum.ITEM }, missing.Keys);
        Assert.Equal(ScriptLocalization.Game_Training.item, missing[TrainingTabsEnum.ITEM]);
    }

    // The level caps of FighterLevelGSI: the highest level is one past the last cap, and level 1 without caps.
    [Theory]
    [InlineData(0, 1)]
    [InlineData(2, 3)]
    public void TheHighestLevelIsOnePastTheLastLevelCap(byte caps, int maxLevel)
    {
        // Example: for caps 2, rows for levels 1 and 2 get values 100 and 400, and the highest
        // level is 3; for caps 0 the loop adds no rows and the result is 1.
        Player.Reset();
        GymManager gymManager = new GameObject("GymManager").AddComponent<GymManager>();
        var levels = Table<FighterLevelGSI>(caps);
        for (byte level = 1; level <= caps; level++)
            Row(levels, level, level, 100 * level * level);
        Assert.Equal(maxLevel, gymManager.GetMaxLevel());
    }

    #endregion Rules
}
