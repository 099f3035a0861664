// The shop and the manager's meta jobs run as a person runs them: equipment, staff, the bank, the high scores, quests and
// achievements, from the hub through the start's commands; then the quest rules the manager's badge and list rest on.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using QuestStatus = Common.Types.QuestStatus;
using Obravel.Storage;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a Game, runs one list of text commands and checks the returned log. Splitting
/// on "--- screen ---" puts every line logged after a print into that print's block, so a request
/// lands in the block of the last print before it.
/// </summary>
public class ShopTests : StorageFixture
{
    /// <summary>
    /// Screen paths follow "&lt;name&gt;_Bundle/screensScrollView/&lt;name&gt;" below UI Root.
    /// Main, Shop and Manager end in a slash so object names can be appended.
    /// </summary>
    private const string Main = "UI Root/Main_Bundle/screensScrollView/Main/";
    private const string Shop = "UI Root/Shop_IndexFirst_Bundle/screensScrollView/Shop_IndexFirst/Grid/BigSelect_Screens/";
    private const string Manager = "UI Root/Manager_Index_Bundle/screensScrollView/Manager_Index/Grid/BigSelect_Screens/Titles/";
    private const string Item = "UI Root/Shop_Item_EquipmentInfo_Bundle/screensScrollView/Shop_Item_EquipmentInfo";
    private const string Popup = "UI Root/PopupSystem/messagePopup";

    // A menu tile: pressed, then its release animation's event
    private static string[] Tile(string path)
    {
        // The three commands are spliced into a longer list through Commands.
        return new[] { "call " + path + " Click", "call " + path + " AnimationFinished ButtonReleased", "wait 1" };
    }

    /// <summary>
    /// Flattens the parts in order: a string[] is spliced in and any other part is cast to string,
    /// so Commands("a", new[] { "b", "c" }) gives a, b, c. A part of another type throws
    /// InvalidCastException.
    /// </summary>
    private static string[] Commands(params object[] parts)
    {
        return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
    }

    /// <summary>
    /// Needs the equipment list already open, as after OpenEquipment. It opens the named item's
    /// info screen and presses Purchase there.
    /// </summary>
    private static string[] Equipment(string item)
    {
        return Commands("call UI Root/Shop_Equipments_Bundle/screensScrollView/Shop_Equipments/Grid/" + item + " OnClickItem", "wait 1",
            "call " + Item + " Purchase", "wait 1");
    }

    /// <summary>
    /// From the hub it presses the shop button, then the equipment tile, then the first category,
    /// and ends with a wait of 2 for the list.
    /// </summary>
    private static string[] OpenEquipment()
    {
        return Commands("click " + Main + "shopButton", "wait 1", Tile(Shop + "Titles/equipment"),
            "click UI Root/Shop_EquipmentCategories_Bundle/screensScrollView/Shop_EquipmentCategories/Grid/GridItemPrefab[1]", "wait 2");
    }

    [Fact]
    public void TwoItemsBoughtLowerTheGoldAndWaitInTheDesignInventoryAndTooLittleGoldBuysNothing()
    {
        using (var game = new Game())
        {
            // Buys two items in turn, printing the success popup after the first. It then returns
            // to the hub with the cross and prints the gold, then the design inventory.
            string log = game.Run(Commands(OpenEquipment(), Equipment("Heavy Bag1"), "screen " + Item + "/successPopupPrefab",
                "call " + Item + "/successPopupPrefab CloseSuccess", "call UI Root/TitleWithCross OnBackButton", "wait 1",
                Equipment("Wrestling Mat1"), "call " + Item + "/successPopupPrefab CloseSuccess", "call UI Root/TitleWithCross OnCrossClose",
                "wait 1", "screen " + Main + "goldLabel", "click " + Main + "designButton", "wait 2", "screen UI Root/Design_Inventory_Bundle"));
            // Each purchase sends one BuyGymItem request; the two differ only in their parameter
            // value, 1 then 2.
            Assert.Contains("[GameServer] BuyGymItem (20) {68: 1} -> 0", log);
            Assert.Contains("[GameServer] BuyGymItem (20) {68: 2} -> 0", log);
            Assert.Contains("successPopupPrefab/description \"You bought Heavy Bag!\"", log);
            // The gold label shows the total left after both purchases, written with a thousands
            // separator.
            Assert.Contains("/Main/goldLabel \"4,200\"", log);
            // the unplaced item of the player and the two bought
            Assert.Equal(3, Regex.Matches(log, @"inventory/grid/inventoryItemPrefab\[\d\]\n").Count);
        }
        // The first countable item's count is cut to 100 in the player data before the game runs.
        using (var game = new Game().Player(p => p["CountableItems"][0]["Count"] = 100))
        {
            string log = game.Run(Commands(OpenEquipment(), Equipment("Heavy Bag1"), "screen " + Popup));
            Assert.Contains("messagePopup/textLabel \"You don't have enough currency for this purchase.\"", log);
            // The purchase is refused on the client: the popup appears and no request is sent.
            Assert.DoesNotContain("BuyGymItem", log);
        }
    }

    [Fact]
    public void HiredCoachLeavesTheListOnceAndShowsInTheStaffOverview()
    {
        const string Trainers = "UI Root/Shop_Trainers_Bundle/screensScrollView/Shop_Trainers/scrollViewManager/mGrid/";
        const string Staff = "UI Root/Shop_TrainerCategories_Bundle/screensScrollView/Shop_TrainerCategories/Grid/BigSelect_Screens/Titles/coaches";
        using (var game = new Game())
        {
            // Hires the first trainer with yes and ok, prints the list, tries the second and
            // prints the refusal popup. It then goes through the hub's manager button to the staff
            // overview, which is printed from the same Shop_Trainers path.
            string[] screens = game.Run(Commands("click " + Main + "shopButton", "wait 1", Tile(Shop + "Common/Staff"), Tile(Staff),
                "call " + Trainers + "itemPrefab[1] OnItemClicked", "wait 1",
                "call UI Root/Shop_Item_StaffInfo_Bundle/screensScrollView/Shop_Item_StaffInfo OnPurchase", "wait 1",
                "call " + Popup + " YesBtnClicked", "wait 1", "call " + Popup + " OkBtnClicked", "wait 1", "screen " + Trainers.TrimEnd('/'),
                "call " + Trainers + "itemPrefab[2] OnItemClicked", "wait 1",
                "call UI Root/Shop_Item_StaffInfo_Bundle/screensScrollView/Shop_Item_StaffInfo OnPurchase", "wait 1", "screen " + Popup,
                "call " + Popup + " OkBtnClicked", "call UI Root/TitleWithCross OnCrossClose", "wait 1",
                "click " + Main + "managerButton", "wait 1", Tile(Manager + "staffOverview"), "screen " + Trainers.TrimEnd('/'))).Split("--- screen ---");

            // The hire is logged before the first "screen" command, so it falls in block 1.
            Assert.Contains("[GameServer] HireGymTrainer (10) {85: 2} -> 0", screens[1]);
            Assert.Equal(new[] { "IVAN VOLKOV", "KENJI ITO" }, Names(screens[2], @"itemPrefab\[\d\]/trainerName"));
            Assert.Contains("messagePopup/textLabel \"You don't have enough currency for this purchase.\"", screens[3]);
            // The whole log holds only one hire request, so the refused second try never reached
            // the server.
            Assert.Single(Regex.Matches(string.Join("", screens), @"HireGymTrainer \(10\)"));
            // The staff overview under the same path lists a different pair of names than the shop
            // list.
            Assert.Equal(new[] { "FRANK MORENO", "ANA SOUZA" }, Names(screens[4], @"itemPrefab\[\d\]/trainerName"));
        }
    }

    [Fact]
    public void BankListsPacksWithPricesSellsCashForCreditsAndTheStoreDeclinesRealMoney()
    {
        const string Bank = "UI Root/Shop_Bank_Bundle/screensScrollView/Shop_Bank/Grid/";
        using (var game = new Game())
        {
            // Pack 1 goes to the store and fails, pack 4 is unaffordable, and pack 3 is confirmed
            // with yes. A popup is printed after each of the first two, and the hub's gold is
            // printed at the end.
            string[] screens = game.Run(Commands("click " + Main + "shopButton", "wait 1", Tile(Shop + "Titles/bank"), "screen " + Bank.TrimEnd('/'),
                "click " + Bank + "GridItemPrefab[1]", "wait 1", "call UI Root/Shop_Bank_IAP_Info_Bundle/screensScrollView/Shop_Bank_IAP_Info OnBuy",
                "wait 1", "screen " + Popup, "call " + Popup + " OkBtnClicked", "call UI Root/TitleWithCross OnBackButton", "wait 1",
                "click " + Bank + "GridItemPrefab[4]", "wait 1", "call UI Root/Shop_Bank_Credit_Info_Bundle/screensScrollView/Shop_Bank_Credit_Info OnBuy",
                "screen " + Popup, "call " + Popup + " OkBtnClicked", "call UI Root/TitleWithCross OnBackButton", "wait 1",
                "click " + Bank + "GridItemPrefab[3]", "wait 1", "call UI Root/Shop_Bank_Credit_Info_Bundle/screensScrollView/Shop_Bank_Credit_Info OnBuy",
                "call " + Popup + " YesBtnClicked", "wait 1", "call UI Root/TitleWithCross OnCrossClose", "wait 1", "screen " + Main + "goldLabel"))
                .Split("--- screen ---");

            Assert.Equal(new[] { "Pile of credits", "Vault of credits", "Bag of cash", "Truck of cash" }, Names(screens[2], "nameLabel"));
            // The first two packs carry a store price with a dollar sign; the last two carry a
            // plain amount.
            Assert.Equal(new[] { "4.99$", "19.99$", "10", "100" }, Names(screens[2], "priceLabel"));
            // The store failure is logged after the list print, so it lands in block 2.
            Assert.Contains("[Purchaser] OnPurchaseFailed: FAIL. Product: 'com.fenlelor.mma.credits_pile'", screens[2]);
            Assert.Contains("messagePopup/textLabel \"The purchase was not completed.\"", screens[3]);
            // A failed store purchase sends no BankPurchase request.
            Assert.DoesNotContain("BankPurchase", string.Join("", screens));
            Assert.Contains("messagePopup/textLabel \"You don't have enough currency for this purchase.\"", screens[4]);
            // The whole log holds exactly one BuyBankItem request, from the confirmed pack.
            Assert.Single(Regex.Matches(string.Join("", screens), @"\[GameServer\] BuyBankItem \(53\) \{154: 2\}"));
            Assert.Contains("/Main/goldLabel \"6,000\"", screens[5]);
        }
    }

    [Fact]
    public void HighScoresListFightersOfTheWorldAndARegionThenManagersAroundThePlayersRankAndGyms()
    {
        const string Index = "UI Root/Manager_HighScore_Index_Bundle/screensScrollView/Manager_HighScore_Index/Grid/BigSelect_Screens/Highscore/";
        const string Fighters = "UI Root/Manager_HighScore_TopFighter_Bundle/screensScrollView/Manager_HighScore_TopFighter/";
        const string Managers = "UI Root/Manager_HighScore_TopManager_Bundle/screensScrollView/Manager_HighScore_TopManager/";
        using (var game = new Game())
        {
            // Opens the top fighters and prints them, then picks the third region and goes back.
            // It opens the top managers with the second filter and prints them, then switches to
            // prestige mode and prints the top gyms.
            string[] screens = game.Run(Commands("click " + Main + "managerButton", "wait 1", Tile(Manager + "highScore"), Tile(Index + "topFighter"),
                "wait 1", "screen " + Fighters + "scrollViewManager", "click " + Fighters + "regionDropdown/theGrid/elementPrefab[3]", "wait 1",
                "call UI Root/TitleWithCross OnBackButton", "wait 1", Tile(Index + "topManager"), "wait 1",
                "click " + Managers + "filterDropdown/theGrid/elementPrefab[2]", "wait 1", "screen " + Managers + "scrollViewManager",
                "call " + Managers.TrimEnd('/') + " GoToPrestigeMode", "wait 2",
                "screen UI Root/Manager_HighScore_TopGym_Bundle/screensScrollView/Manager_HighScore_TopGym/scrollViewManager")).Split("--- screen ---");

            Assert.Equal(new[] { "Kenji Mori", "Marco Silva", "Rafael Costa" }, Names(screens[2], "nameLabel"));
            Assert.Equal(new[] { "1,850", "1,620", "1,400" }, Names(screens[2], "scoreLabel"));
            // Picking the region sends GetHighscores and GetHighscoreRanks after the fighters
            // print, so both fall in that block.
            Assert.Contains("[GameServer] GetHighscores (46) {93: False, 210: 2, 96: 0", screens[2]);
            Assert.Contains("[GameServer] GetHighscoreRanks (72)", screens[2]);
            Assert.Equal(new[] { "Greg Hollis", "Ana Costa", "Sam Rivera" }, Names(screens[3], "nameLabel"));
            // Ranks print as plain numbers, 1 to 3 here.
            Assert.Equal(new[] { "1", "2", "3" }, Names(screens[3], "rankLabel"));
            Assert.Equal(new[] { "Hollis Combat", "Costa Fight Club", "Iron Den" }, Names(screens[4], "nameLabel"));
            Assert.Equal(new[] { "5,200", "1,400", "120" }, Names(screens[4], "scoreLabel"));
        }
    }

    [Fact]
    public void QuestsShowProgressAFinishedAchievementIsClaimedAndAnOpenQuestGuidesToTheShop()
    {
        const string List = "UI Root/Manager_Achievements_Bundle/screensScrollView/Manager_Achievements/";
        using (var game = new Game())
        {
            // Prints the manager button's badge first, then the quest list. It claims the first
            // achievement through its popup, prints the list again, and navigates from the second
            // quest back to the hub.
            string[] screens = game.Run(Commands("screen " + Main + "managerButton", "click " + Main + "managerButton", "wait 1",
                Tile(Manager + "quest"), "screen " + List + "scrollViewManager", "click " + List + "tabsPanel/grid/tabPrefab[2]", "wait 1",
                "call " + List + "scrollViewManager/mGrid/itemPrefab[1] TryClaim", "wait 1", "screen UI Root/popperPrefab",
                "call UI Root/popperPrefab/grid/achievementPrefab ClaimClicked", "wait 1", "screen " + List + "scrollViewManager",
                "click " + List + "tabsPanel/grid/tabPrefab[1]", "wait 1", "call " + List + "scrollViewManager/mGrid/itemPrefab[2] ActivateNavigation",
                "wait 1", "screen " + Main.TrimEnd('/'))).Split("--- screen ---");

            // The badge reads 3 before the quest list is opened.
            Assert.Contains("managerButton/squareAnchor/newContentPrefab/label \"3\"", screens[2]);
            Assert.Equal(new[] { "New blood", "Gear up", "Hard work" }, Names(screens[3], "titleLabel"));
            // Progress prints as current/target.
            Assert.Equal(new[] { "0/1", "1/2", "2/3" }, Names(screens[3], "progressLabel"));
            Assert.Equal(new[] { "First blood", "Win a fight." }, new[] { Names(screens[4], "titleLabel")[0], Names(screens[4], "descriptionLabel")[0] });
            // The claim sends one CollectQuestReward request.
            Assert.Contains("[GameServer] CollectQuestReward (69) {164: 4} -> 0", screens[4]);
            // After the claim, the claimed achievement is listed last of two.
            Assert.Equal(new[] { "Winning streak", "First blood" }, Names(screens[5], "titleLabel"));
            Assert.Contains("Main/goldLabel \"6,000\"", screens[6]);
            // Navigation ends on the hub with a tutorial highlight on the shop button.
            Assert.Contains("Main/shopButton/TutorialHighlight", screens[6]);
            // Once the quest list has been shown, the badge is gone from the manager button.
            Assert.DoesNotContain("managerButton/squareAnchor/newContentPrefab", screens[6]);
        }
    }

    // Quests 1-3 (one-time, daily), achievements 4-6 of the QuestGSI table; item quests (ids above 10000) are none.
    private static AchievementManager Quests(params UserQuestDTO[] userQuests)
    {
        // One table row per id. The types trace to OneTime for 1 and 2, Daily for 3 and Achivement
        // for 4 to 6, all with the same action and value 10. The item-quest table is left empty.
        var quests = Table<QuestGSI>(new short[] { 1, 2, 3, 4, 5, 6 });
        Table<QuestItemsGSI>(new short[0]);
        foreach (short id in new short[] { 1, 2, 3, 4, 5, 6 })
            Row(quests, id, null, null, id == 3 ? QuestType.Daily : id < 4 ? QuestType.OneTime : QuestType.Achivement, QuestAction.WinFight, 10);
        // The manager is built on its own GameObject, outside any Game, and receives the user
        // quests directly.
        var manager = new GameObject("AchievementManager").AddComponent<AchievementManager>();
        manager.SetQuests(userQuests);
        return manager;
    }

    /// <summary>
    /// completedAt defaults to 0 for quests that are not concluded.
    /// </summary>
    private static UserQuestDTO Quest(short id, QuestStatus status, int progress, int completedAt = 0)
    {
        return new UserQuestDTO(id, (byte)status, progress, completedAt);
    }

    [Fact]
    public void BadgeCountsStartedQuestsUntilTheyAreShownAndAchievementsListReadyThenByProgressThenLatestCollected()
    {
        // Quests 1 and 3 are started and quest 2 is ready to conclude. Achievement 5 is in
        // progress, and 4 and 6 were concluded at 100 and 200.
        AchievementManager manager = Quests(Quest(1, QuestStatus.Started, 2), Quest(2, QuestStatus.ReadyForConclusion, 10),
            Quest(3, QuestStatus.Started, 0), Quest(4, QuestStatus.Concluded, 10, 100), Quest(5, QuestStatus.Started, 3),
            Quest(6, QuestStatus.Concluded, 10, 200));

        // Only the two started quests, 1 and 3, count toward the badge.
        Assert.Equal(2, manager.GetAmountOfUnseenQuests());
        // Sorted here because the order of the showable quests is not what is checked.
        Assert.Equal(new short[] { 1, 2, 3 }, manager.GetShowableQuests().Select(q => q.StorageQuestId).OrderBy(id => id));
        // After the showable quests have been fetched, the unseen count is 0.
        Assert.Equal(0, manager.GetAmountOfUnseenQuests());
        // Trace: 5 is still in progress, so it comes first, then 6 (concluded at 200) before 4
        // (concluded at 100).
        Assert.Equal(new short[] { 5, 6, 4 }, manager.GetAllAchievements().Select(q => q.StorageQuestId));
        // Quest 2, the only one ReadyForConclusion, is the only claimable entry.
        Assert.Equal(new short[] { 2 }, manager.GetClaimableAchievements().Select(q => q.StorageQuestId));
    }

    private static string[] Names(string screen, string label)
    {
        // The label is a regex fragment, so callers may pass patterns such as
        // itemPrefab\[\d\]/trainerName. It must follow a slash and be followed by a space and a
        // quoted value. The quoted values come back in log order, and an empty value is allowed.
        return Regex.Matches(screen, "/" + label + " \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
    }
}
