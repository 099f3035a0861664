// Social jobs run as a person runs them from the hub's social button: friends (the list, the pending tab, accept, decline, remove,
// add by id), a manager's profile, the global chat and the community news; then the error paths and news rules they rest on.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs commands in a Game and checks its log, with Screens keeping only the printed
/// object lines of each block. The last two tests also cover failures and the news rules directly.
/// </summary>
public class SocialTests : StorageFixture
{
    private const string Tiles = "UI Root/Social_Index_Bundle/screensScrollView/Social_Index/Grid/BigSelect_Screens/Titles/";
    private const string Friends = "UI Root/Social_Friends_Bundle/screensScrollView/Social_Friends";
    /// <summary>
    /// Without an index, this path addresses a lone row: a grid with a single item prints it as
    /// itemPrefab with no bracket.
    /// </summary>
    private const string FriendRows = Friends + "/scrollViewManager/mGrid/itemPrefab";
    private const string Chat = "UI Root/Social_Chat_Bundle/screensScrollView/Social_Chat";
    private const string Popup = "UI Root/PopupSystem/messagePopup";

    // From the hub to a tile of the social menu (a menu tile opens after its press animation)
    private static string[] Open(string tile, params string[] then)
    {
        // The extra commands run only after the menu tile has had a wait of 2 to open.
        var commands = new List<string> { "click UI Root/Main_Bundle/screensScrollView/Main/socialButton", "wait 1",
            "call " + Tiles + tile + " Click", "call " + Tiles + tile + " AnimationFinished ButtonReleased", "wait 2" };
        commands.AddRange(then);
        return commands.ToArray();
    }

    // What each "screen" printed, its object lines only: [1] is the main screen that the start prints, [2] the first command's.
    private static string[] Screens(string log)
    {
        // Server and other log lines are dropped, so asserts on requests read the whole log
        // instead. For example, a block "UI Root/a \"1\"\n[GameServer] x" keeps only its first
        // line.
        return log.Split("--- screen ---").Select(block => string.Join("\n", block.Split('\n').Where(line => line.StartsWith("UI Root")))).ToArray();
    }

    private static void Shows(string printed, params string[] parts)
    {
        // Fails at the first part that is missing.
        foreach (string part in parts)
            Assert.Contains(part, printed);
    }

    [Fact]
    public void FriendsListPendingRequestsAcceptedAndDeclinedAFriendRemovedAndOneAddedById()
    {
        // Sets the fourth friends entry's Status to 10. The asserts then find that entry only on
        // the pending tab, not in the friends list.
        using (var game = new Game().Player(p => p["FriendsResponse.List"]["items"][3]["Status"] = 10))
        {
            // Prints the friends list and the pending tab, accepts the first pending row and
            // declines the one left. It then removes the first friend with yes and adds id 7.
            string log = game.Run(Open("friends", "screen " + Friends,
                "click " + Friends + "/tabsPanel/grid/tabPrefab[2]", "wait 1", "screen " + Friends,
                "call " + FriendRows + "[1] OnAccept", "wait 1", "screen " + Friends,
                "call " + FriendRows + " OnDecline", "wait 1", "screen UI Root/PopupSystem",
                "click " + Friends + "/tabsPanel/grid/tabPrefab[1]", "wait 1", "call " + FriendRows + "[1] OnClicked",
                "call " + Friends + " RemoveFriend", "call " + Popup + " YesBtnClicked", "wait 1", "screen",
                "call " + Friends + " ShowAddByID", "type " + Friends + "/idField 7", "call " + Friends + " AddByID", "wait 1", "screen UI Root/PopupSystem"));
            string[] screens = Screens(log);

            Shows(screens[2], "itemPrefab[1]/managerName \"Ana Costa\"", "itemPrefab[2]/gymName \"Dojo Mori\"");
            Assert.DoesNotContain("Lena Novak", screens[2]);
            // The pending tab's title carries its count, 2, while the friends tab is open.
            Assert.Contains("tabPrefab[2]/titleLabel \"Game/Social/pending (2)\"", screens[2]);

            // Pending rows show accept and decline buttons.
            Shows(screens[3], "itemPrefab[1]/managerName \"Lena Novak\"", "itemPrefab[2]/managerName \"Tom Baker\"", "/acceptDeclineBtns");
            Assert.DoesNotContain("Ana Costa", screens[3]);

            Assert.Contains("[GameServer] FriendsAccept (60) {225: 5} -> 0", log);
            // After the accept, one pending row is left, and it prints without an index.
            Assert.Contains("itemPrefab/managerName \"Tom Baker\"", screens[4]);
            Assert.DoesNotContain("Lena Novak", screens[4]);
            Assert.Contains("[GameServer] FriendsDecline (61) {225: 6} -> 0", log);
            // The decline's popup is printed from the whole PopupSystem.
            Assert.Contains("textLabel \"Screens/Popup/friends_declined\"", screens[5]);

            Assert.Contains("[GameServer] FriendsRemove (62) {225: 3} -> 0", log);
            // After the removal, the friends tab counts 2 and the removed name is gone from the
            // rows.
            Shows(screens[6], "textLabel \"Ana Costa removed!\"", "tabPrefab[1]/titleLabel \"Game/Social/friends (2)\"",
                "itemPrefab[1]/managerName \"Kenta Mori\"", "itemPrefab[2]/managerName \"Lena Novak\"");
            Assert.DoesNotContain("managerName \"Ana Costa\"", screens[6]);

            // Adding by id sends the typed id, 7, with the request.
            Assert.Contains("[GameServer] FriendsRequest (59) {225: 7} -> 0", log);
            Assert.Contains("textLabel \"Screens/Popup/friends_requestSent\"", screens[7]);
        }
    }

    [Fact]
    public void ManagerProfileFromAFriendsRowShowsTheManagerAndAddsHimAsFriend()
    {
        const string Profile = Friends + "/managerProfilePrefab";
        using (var game = new Game())
        {
            // Selects the second friend row, opens its profile, adds that manager as a friend and
            // presses visit.
            string log = game.Run(Open("friends", "call " + FriendRows + "[2] OnClicked", "call " + Friends + " ShowProfile", "wait 1",
                "screen " + Profile, "call " + Profile + " AddFriend", "wait 1", "screen UI Root/PopupSystem",
                "call " + Profile + " VisitPressed", "screen UI Root/PopupSystem"));
            string[] screens = Screens(log);

            // The profile request and the later friend request carry the same parameter value, 4.
            Assert.Contains("[GameServer] ManagerProfileInfo (74) {225: 4} -> 0", log);
            // The profile prints its figures without thousands separators and the best rank in
            // brackets.
            Shows(screens[2], "managerNameLabel \"Kenta Mori\"", "gymNameLabel \"Dojo Mori\"", "currentRankLabel \"150\"",
                "bestRankLabel \"(180)\"", "cashLabel \"6100\"", "fightersLabel \"3\"");
            Assert.Contains("[GameServer] FriendsRequest (59) {225: 4} -> 0", log);
            Assert.Contains("textLabel \"Screens/Popup/friends_requestSent\"", screens[3]);
            // Visiting only shows a popup.
            Assert.Contains("textLabel \"Screens/ManagerProfile/visitNotComplete\"", screens[4]);
        }
    }

    [Fact]
    public void ChatShowsTheHistoryFilteredASentMessageComingBackAndASendersProfile()
    {
        const string Rows = Chat + "/chatviewManager/mGrid/itemPrefab";
        using (var game = new Game())
        {
            // Prints the history, sends "x" and then a message with a word to be masked, and
            // prints again. It then opens the profile of the second row's sender.
            string log = game.Run(Open("chat", "screen " + Chat,
                "type " + Chat + "/textField x", "call " + Chat + " InputChatData", "wait 1",
                "type " + Chat + "/textField hello darn world", "call " + Chat + " InputChatData", "wait 1", "screen " + Chat,
                "click " + Rows + "[2]", "wait 1", "screen UI Root/managerProfilePrefab"));
            string[] screens = Screens(log);

            // The history already arrives with a word masked by asterisks.
            Shows(screens[2], "itemPrefab[1]/managerName \"Ana Costa\"", "itemPrefab[1]/messageText \"hello gym managers\"",
                "itemPrefab[3]/messageText \"this ***** fighter lost again\"");
            // The history holds three rows before anything is sent.
            Assert.DoesNotContain("itemPrefab[4]", screens[2]);

            // Two sends but only one ChatSend request, so the one-character "x" never left the
            // client.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, @"\[GameServer\] ChatSend "));
            // The sent message appears as the fourth row after the server's CHAT_RECEIVED event,
            // with its word masked.
            Assert.Contains("[GameServer] event CHAT_RECEIVED (1)", log);
            Shows(screens[3], "itemPrefab[4]/managerName \"Sam Rivera\"", "itemPrefab[4]/messageText \"hello ***** world\"");

            // Clicking row 2 requests its sender's profile, which then shows below UI Root.
            Assert.Contains("[GameServer] ManagerProfileInfo (74) {225: 7} -> 0", log);
            Shows(screens[4], "managerNameLabel \"Greg Hollis\"", "prestigeLabel \"5200\"");
        }
    }

    [Fact]
    public void CommunityNewsCountOnTheBadgeTheImportantOneShowsOnceAndTheListShowsThem()
    {
        const string Badge = "UI Root/Main_Bundle/screensScrollView/Main/socialButton/squareAnchor/newContentPrefab/label";
        const string List = "UI Root/Social_CommunityNews_Bundle/screensScrollView/Social_CommunityNews/scrollViewManager/mGrid";
        using (var game = new Game())
        {
            // Prints the social badge and the news popup, then taps the popup. It opens the social
            // menu, prints the news tile's badge, and then prints the news list.
            string first = game.Run("screen " + Badge, "screen UI Root/newsPopupPrefab", "call UI Root/newsPopupPrefab OnTap", "wait 1",
                "click UI Root/Main_Bundle/screensScrollView/Main/socialButton", "wait 1", "screen " + Tiles + "communityNews/squareAnchor",
                "call " + Tiles + "communityNews Click", "call " + Tiles + "communityNews AnimationFinished ButtonReleased", "wait 2", "screen " + List);
            string[] screens = Screens(first);

            // The feed is fetched over HTTP with a GET.
            Assert.Contains("[GameServer] http GET /CommunityFeed  -> 200", first);
            Assert.Contains("newContentPrefab/label \"2\"", screens[2]);
            Shows(screens[3], "newsPopupPrefab/description \"Gym vs gym weekend: double rewards until Monday! \"",
                "newsPopupPrefab/date \"05/20/2024\"");
            // After the popup is tapped, the news tile's count is 1.
            Assert.Contains("notSquarePrefab/label \"1\"", screens[4]);
            // The list puts the newer post first.
            Shows(screens[5], "itemPrefab[1]/description \"Gym vs gym weekend: double rewards until Monday! \"",
                "itemPrefab[2]/description \"New trainers arrived in the shop. \"", "itemPrefab[2]/date \"05/12/2024\"");

            // A second Run on the same game finds no popup, so the important post is shown once.
            string second = game.Run("screen UI Root/newsPopupPrefab");
            Assert.Contains("screen: no active object at UI Root/newsPopupPrefab", second);
        }
    }

    // A request the server refuses, the Facebook stand-in that never signs in, a chat sender the server has no profile of, no feed served.
    [Fact]
    public void FailuresShowTheErrorAndLeaveTheScreensAsTheyWere()
    {
        // The player data makes FriendsRequest fail and adds a chat entry from a user the server
        // has no profile for.
        using (var game = new Game().Player(p =>
        {
            p["Failures"]["FriendsRequest"] = "RecordNotFound";
            // The entry is appended after the three history rows, so it prints as row 4.
            p["ChatHistoryResponse.History"]["items"].AsArray().Add(JsonNode.Parse(
                "{ \"UserId\": 8, \"ManagerName\": \"Nobody Known\", \"GymName\": \"Gone Gym\", \"Created\": \"now-60\", \"MessageBytes\": \"hi\" }"));
        }))
        {
            // Adds id 99, dismisses the error, calls FetchFacebook and prints the list. It then
            // goes to the chat, clicks the added entry, dismisses the error and looks for a
            // profile.
            string log = game.Run(Open("friends", "call " + Friends + " ShowAddByID", "type " + Friends + "/idField 99", "call " + Friends + " AddByID",
                "wait 1", "screen UI Root/PopupSystem", "call " + Popup + " OkBtnClicked", "call " + Friends + " FetchFacebook", "wait 1",
                "screen " + Friends + "/scrollViewManager",
                "call UI Root/TitleWithCross OnBackButton", "wait 1", "call " + Tiles + "chat Click", "call " + Tiles + "chat AnimationFinished ButtonReleased",
                "wait 2", "click " + Chat + "/chatviewManager/mGrid/itemPrefab[4]", "wait 1", "screen UI Root/PopupSystem",
                "call " + Popup + " OkBtnClicked", "wait 1", "screen UI Root/managerProfilePrefab"));
            string[] screens = Screens(log);

            // The refused request logs result 2, where the successful ones log 0.
            Assert.Contains("[GameServer] FriendsRequest (59) {225: 99} -> 2", log);
            Assert.Contains("textLabel \"That is no longer there.\"", screens[2]);
            Assert.Contains("Invite failed", log);
            // The failed sign-in updates no friends, and the list keeps its rows.
            Assert.DoesNotContain("UpdateFriendsFromSocial", log);
            Assert.Contains("itemPrefab[2]/managerName \"Kenta Mori\"", screens[3]);

            Assert.Contains("[GameServer] ManagerProfileInfo (74) {225: 8} -> 2", log);
            Assert.Contains("textLabel \"That is no longer there.\"", screens[4]);
            // The failed profile request opens no profile.
            Assert.Contains("screen: no active object at UI Root/managerProfilePrefab", log);

            Assert.Contains("[LoadingManager] Feed not loaded", log);
            // Without a loaded feed, no news popup appears.
            Assert.DoesNotContain("newsPopupPrefab", log);
        }
    }

    // A feed post: its text up to the link or the #important tag; the newest comes first; only the newest, if important and unseen,
    // is for the popup; seen posts leave the unseen count.
    [Fact]
    public void NewsAreCountedUntilSeenAndOnlyTheNewestImportantOneIsForThePopup()
    {
        // The manager is built directly after Reset; no Game runs in this test.
        Player.Reset();
        var news = new GameObject("NewsManager").AddComponent<NewsManager>();
        // Two posts: an older one tagged #important and a newer one with a link.
        JsonData feed = JsonMapper.ToObject("[" +
            "{ \"userName\": \"Gym\", \"screenName\": \"gym\", \"text\": \"Old but big #important\", \"profileImageUrlHttps\": \"\", \"createdAt\": \"2024-01-01T10:00:00\", \"mediaItems\": [] }," +
            "{ \"userName\": \"Gym\", \"screenName\": \"gym\", \"text\": \"New shop https://x.example/shop\", \"profileImageUrlHttps\": \"\", \"createdAt\": \"2024-02-01T10:00:00\", \"mediaItems\": [] }]");
        var important = new CommunityNewsItem(feed[0]);
        var latest = new CommunityNewsItem(feed[1]);
        // Added oldest first, yet index 0 holds the newer post, so the list keeps the newest
        // first.
        news.CommunityNews.Add(important);
        news.CommunityNews.Add(latest);

        Assert.Equal(new[] { true, false }, new[] { important.important, latest.important });
        // The tag and the link are cut off, and the space before them is kept.
        Assert.Equal(new[] { "Old but big ", "New shop " }, new[] { important.fullText, latest.fullText });
        Assert.Same(latest, news.CommunityNews[0]);
        Assert.Equal(2, news.GetAmountOfUnseenNews());
        // Null even though an important post exists, because the newest post is not important.
        Assert.Null(news.AnythingForPopup());

        latest.MarkSeen();
        news.CommunityNews.Remove(latest);
        // With the newer post removed, the important one is the newest and unseen, so the popup
        // gets it.
        Assert.Same(important, news.AnythingForPopup());
        important.MarkSeen();
        // Once seen, it is no longer offered for the popup.
        Assert.Null(news.AnythingForPopup());
        news.CommunityNews.Add(latest);
        // Both posts are seen, so nothing counts as unseen, whatever their order.
        Assert.Equal(0, news.GetAmountOfUnseenNews());
    }
}
