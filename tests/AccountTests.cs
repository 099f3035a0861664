// The account's jobs run as a person does: the maintenance screen until the server is back, a social login linked from the settings (the progress chosen), signing out, the tutorial
// of a new player played and skipped, the manager and gym names chosen, the settings kept across starts and the help's pages; then the rules
// they rest on, through the game's own classes.
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AccountTests : StorageFixture
{
    /// <summary>
    /// Main ends in a slash because commands append a child's name to it, while the other screen
    /// paths take a space and a method name after them.
    /// </summary>
    private const string Main = "UI Root/Main_Bundle/screensScrollView/Main/";
    private const string Settings = "UI Root/Settings_Settings_Bundle/screensScrollView/Settings_Settings";
    private const string Progress = "UI Root/ChooseProgressScreen_Bundle/screensScrollView/ChooseProgressScreen";
    private const string Welcome = "UI Root/Settings_Welcome_Bundle/screensScrollView/Settings_Welcome";
    private const string Help = "UI Root/Help_HelpScreen_Bundle/screensScrollView/Help_HelpScreen";
    /// <summary>
    /// This is a whole command rather than a path, so tests drop it straight into the list given to
    /// Run to press the message popup's OK button.
    /// </summary>
    private const string Ok = "call UI Root/PopupSystem/messagePopup OkBtnClicked";

    // A new player: no done mark in the client data, no manager name when the test says so.
    private static void NewPlayer(JsonNode player, bool named = true)
    {
        // An empty array replaces whatever client data the player had, so the done mark that the
        // skip later writes with SetClientData (175: [255, 0]) is absent at the start.
        player["ClientData"] = new JsonArray();
        // The key is kept with an empty value rather than removed; the welcome screen's first
        // Apply then meets a name that is too short.
        if (!named) player["ManagerName"] = "";
    }

    [Fact]
    public void DuringMaintenanceTheGameChecksTheServerAgainAndEntersOnceItIsOnline()
    {
        // The status is the server's answer that the game reads at start, with the end of the
        // maintenance set just ahead of now.
        using (var game = new Game().Player(p => p["Status"] = new JsonObject { ["Status"] = "Maintenance", ["Until"] = "now+4" }))
        {
            string log = game.Run();
            // Each [^\n]* keeps its match within one log line, and (.*\n)* lets any number of
            // lines lie between them, so the pattern needs a maintenance answer followed later by
            // a second GetServerInfo that answers Online.
            Assert.Matches(@"GetServerInfo/ [^\n]* Maintenance until [^\n]*\n(.*\n)*.*GetServerInfo/ [^\n]* Online", log);
            // If no reload is logged, IndexOf gives -1, which is below any position of the
            // maintenance line, so this fails as well as when the reload comes before the last
            // maintenance answer.
            Assert.True(log.IndexOf("Reloading the game") > log.LastIndexOf("Maintenance until"));
            // The hub's gym label shows the game got past the maintenance screen into the main
            // screen.
            Assert.Contains("/Main/gymNameLabel \"Iron Den\"", log);
        }
    }

    [Fact]
    public void LinkingFacebookToAnotherAccountKeepsThisProgressForIt()
    {
        using (var game = new Game())
        {
            // Keep-current answers the choose-progress screen, OK confirms the popup, and the
            // four-second wait covers the reload before the settings screen is dumped.
            string log = game.Run("click " + Main + "settingsButton", "wait 1", "call " + Settings + " FacebookClicked", "wait 1", "screen " + Progress,
                "call " + Progress + " OnKeepCurrent", "wait 1", Ok, "wait 4", "screen " + Settings);
            // Each piece after a split holds one dump plus the log lines that follow it up to the
            // next dump; index 1 is the dump the run writes before its commands, so the first
            // screen command lands at index 2.
            string[] screens = log.Split("--- screen ---");
            // The progress screen shows the other account, user 8 with its own gym, while the
            // player chooses.
            Assert.Contains("userIdLabel \"Screens/ChooseProgressScreen/userID 8\"", screens[2]);
            Assert.Contains("gymNameLabel \"Northside MMA\"", screens[2]);
            // In these asserts 216 carries 3 next to fb-1001, 4 next to gp-2001 and 1 for the
            // guest, so this sync uses the Facebook login.
            Assert.Contains("SyncAccount (91) {216: 3|", log);
            // Only the log after the reload is searched, so the sign-in after it must use fb-1001;
            // [^|]* skips the one field between the login type and the id.
            Assert.Matches(@"Photon\.Authenticate \(230\) \{[^\n]*216: 3\|[^|]*\|fb-1001\|", log.Substring(log.IndexOf("Reloading the game")));
            // The settings dump after the reload shows Facebook as connected.
            Assert.Contains("facebookButton \"Game/Connection/Connected\"", screens[3]);
        }
    }

    [Fact]
    public void LoadingTheLinkedAccountSignsInAsItAndSyncsTheGuestLoginToItOnTheReload()
    {
        using (var game = new Game())
        {
            // Loading the linked account needs no popup confirmation, unlike keeping the current
            // progress.
            string log = game.Run("click " + Main + "settingsButton", "wait 1", "call " + Settings + " FacebookClicked", "wait 1",
                "call " + Progress + " OnLoadAccount", "wait 4", "screen " + Settings);
            // Substring throws when IndexOf returns -1, so a missing reload fails the test here
            // before any match is tried.
            string reload = log.Substring(log.IndexOf("Reloading the game"));
            Assert.Matches(@"Photon\.Authenticate \(230\) \{[^\n]*216: 3\|[^|]*\|fb-1001\|", reload);
            // After the reload the guest login (216: 1) is synced onto the loaded account.
            Assert.Matches(@"SyncAccount \(91\) \{216: 1\|", reload);
            Assert.Contains("facebookButton \"Game/Connection/Connected\"", reload);
        }
    }

    [Fact]
    public void SigningOutOfGoogleSignsInAsTheGuestAgain()
    {
        using (var game = new Game())
        {
            // The same OnServiceSignIn call is made twice: the first signs in, the second signs
            // out, each followed by OK and a reload wait.
            string log = game.Run("click " + Main + "settingsButton", "wait 1", "call " + Settings + " OnServiceSignIn", "wait 1", Ok, "wait 4",
                "screen " + Settings, "call " + Settings + " OnServiceSignIn", "wait 1", Ok, "wait 4", "screen " + Settings);
            string[] screens = log.Split("--- screen ---");
            // The account check carries the Google login type and id.
            Assert.Matches(@"CheckAccount \(199\) \{216: 4\|[^|]*\|gp-2001\|", log);
            Assert.Contains("gamePlayButtonLabel \"Game/Connection/Connected\"", screens[2]);
            // The guest sign-in is not part of any dump; it is a log line written after the second
            // dump, during the sign-out reload, which the split places in this piece.
            Assert.Matches(@"Photon\.Authenticate \(230\) \{[^\n]*216: 1\|", screens[2]);
            // After signing out, the settings label shows the service as disconnected.
            Assert.Contains("gamePlayButtonLabel \"Game/Connection/Disconnected\"", screens[3]);
        }

        // Asked for the player's name before signing in, Google signs in first and then gives the name (replies handled one at a time, as on
        // the game's main thread).
        string name = null;
        var google = new GoogleCredential();
        // Init is passed null here, and GetUserName is called straight after it, before any
        // sign-in has finished.
        google.Init(null);
        // The exclusive scheduler never runs two of its tasks at once, so the sign-in reply and
        // the name callback are handled one after the other.
        var mainThread = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
        // The StartNew overload that takes a scheduler also needs a token and options, so both are
        // passed as None.
        Task.Factory.StartNew(() => google.GetUserName(userName => name = userName), CancellationToken.None, TaskCreationOptions.None, mainThread);
        // SpinUntil returns false after 10000 ms, so a callback that never fires fails the assert
        // instead of hanging the test.
        Assert.True(SpinWait.SpinUntil(() => name != null, 10000));
    }

    [Fact]
    public void FacebookSignInFailsWhenTheServerNamesNoFacebookUser()
    {
        // The server's account info loses the fb-1001 entry, so no Facebook user is named in the
        // reply.
        using (var game = new Game().Player(p => p["GetAccountInfoResponse"].AsObject().Remove("fb-1001")))
        {
            string log = game.Run("click " + Main + "settingsButton", "wait 1", "call " + Settings + " FacebookClicked", "wait 1", "screen UI Root/PopupSystem");
            // The second dump is the popup opened by the failed connect.
            Assert.Contains("textLabel \"Screens/Popup/game_fbConnectFail\"", log.Split("--- screen ---")[2]);
            // The failure stops the login before CheckAccount is sent.
            Assert.DoesNotContain("CheckAccount (199)", log);
        }
    }

    [Fact]
    public void ANewPlayersTutorialShowsItsFirstStepAndSkippingItLandsOnTheGymForGood()
    {
        using (var game = new Game().Player(p => NewPlayer(p)))
        {
            // Skipping asks for confirmation, so YesBtnClicked follows OnSkipTutorial; the long
            // wait lets the game reach the gym before the final dump.
            string first = game.Run("wait 3", "call UI Root/TutorialManager OnSkipTutorial", "wait 1", "call UI Root/PopupSystem/messagePopup YesBtnClicked", "wait 12", "screen");
            string[] screens = first.Split("--- screen ---");
            // The dump written before the commands already shows the first tutorial message over
            // the intro fight.
            Assert.Contains("TutorialMessagePopup/messageLabel \"Tutorial/Steps/message_1\"", screens[1]);
            Assert.Contains("UI Root/Fight_Arena_Fight_Bundle", screens[1]);
            // 255 is the done mark written when the skip is confirmed.
            Assert.Contains("SetClientData (4) {175: [255, 0], 66: 1}", first);
            Assert.Contains("/Main/gymNameLabel \"Iron Den\"", screens[2]);
            // The skip leaves the intro fight without showing its result screen.
            Assert.DoesNotContain("Fight_Arena_Result", screens[2]);
            Assert.DoesNotContain("Exception", first);

            // A second Run starts the game again from the saved data, so the done mark must have
            // been kept for the tutorial to stay away.
            string second = game.Run();
            Assert.Contains("/Main/gymNameLabel \"Iron Den\"", second);
            Assert.DoesNotContain("TutorialMessagePopup", second);
        }
    }

    [Fact]
    public void ANewPlayersTutorialPlaysTheIntroFightAndLeadsOnThroughItsSteps()
    {
        using (var game = new Game().Player(p => NewPlayer(p)))
        {
            // Closing the tutorial popup moves the tutorial on to its next step.
            const string Continue = "call UI Root/TutorialManager/tutorialStepParent/TutorialMessagePopup OnClose";
            // Thirty seconds let the intro fight play out before the first dump; two closes then
            // move the steps on before the second dump.
            string[] screens = game.Run("wait 30", "screen", Continue, "wait 2", Continue, "wait 10", "screen").Split("--- screen ---");
            Assert.Contains("messageLabel \"Tutorial/Steps/message_2\"", screens[2]);
            // The breakdown screen under the second message shows the intro fight's first stat
            // row.
            Assert.Contains("Fight_Arena_Breakdown/roundGrid/statPrefab[1]/leftValue \"15\"", screens[2]);
            Assert.Contains("messageLabel \"Tutorial/Steps/message_5\"", screens[3]);
            // By the fifth message the tutorial has opened a fighter's information screen.
            Assert.Contains("Fighter_Information/informationData/cityLabel \"Moscow\"", screens[3]);
        }
    }

    [Fact]
    public void ANewPlayerWithoutANameChoosesGoodManagerAndGymNamesAfterTheTutorial()
    {
        using (var game = new Game().Player(p => NewPlayer(p, false)))
        {
            const string Prompt = "TutorialMessagePopup/messageLabel ";
            // Apply is pressed three times: with the empty name, with a name the game rejects, and
            // with a new manager name while the gym typed before is kept.
            string log = game.Run("call UI Root/TutorialManager OnSkipTutorial", "wait 1", "call UI Root/PopupSystem/messagePopup YesBtnClicked", "wait 1",
                "call " + Welcome + " Apply", "wait 1", "screen UI Root/TutorialManager",
                "type " + Welcome + "/managerField Big crap", "type " + Welcome + "/gymField Kings Gym", "call " + Welcome + " Apply", "wait 1", "screen UI Root/TutorialManager",
                "type " + Welcome + "/managerField Kim Lee", "call " + Welcome + " Apply", "wait 4", "screen");
            string[] screens = log.Split("--- screen ---");
            // An empty name is answered with the length prompt, not the invalid-name one.
            Assert.Contains(Prompt + "\"Please input a longer manager name.\"", screens[2]);
            Assert.Contains(Prompt + "\"Manager name invalid.\"", screens[3]);
            // The accepted request pairs the last manager name with the gym name typed at the
            // second Apply, since the gym field was not typed again.
            Assert.Contains("UpdateUserInfo (47) {69: Kim Lee, 83: Kings Gym}", log);
            Assert.Contains("/Main/gymNameLabel \"Kings Gym\"", screens[4]);
        }
    }

    [Fact]
    public void MusicTurnedOffInTheSettingsStaysOffOnTheNextStart()
    {
        using (var game = new Game())
        {
            // Only the saved setting matters here, so the first run's log is not kept; the cross
            // closes the settings screen.
            game.Run("click " + Main + "settingsButton", "wait 1", "call " + Settings + " OnMusic", "call UI Root/TitleWithCross OnCrossClose", "wait 1");
            // A second Run is a new start, so the label can only show off if the setting was
            // stored.
            string second = game.Run("click " + Main + "settingsButton", "wait 1", "screen " + Settings);
            Assert.Contains("musicLabel \"Game/Common/off\"", second.Split("--- screen ---")[2]);
        }
    }

    [Fact]
    public void HelpFromTheSettingsShowsTheTopicsAndTheChosenSubmenusPage()
    {
        using (var game = new Game())
        {
            // The second tab is opened and then its second submenu item.
            string log = game.Run("click " + Main + "settingsButton", "wait 1", "call " + Settings + " OnHelp", "wait 1",
                "click " + Help + "/tabGrid/tabPrefab[2]", "wait 1", "click " + Help + "/subMenuGrid/listItemPrefab[2]", "wait 1", "screen " + Help);
            string help = log.Split("--- screen ---")[2];
            // The first tab's title is listed even while the second tab is open.
            Assert.Contains("tabPrefab[1]/titleLabel \"Gym\"", help);
            Assert.Contains("listItemPrefab[1]/titleLabel \"Quick match\"", help);
            Assert.Contains("listItemPrefab[2]/titleLabel \"Campaign\"", help);
            // The text shown is the chosen submenu's page.
            Assert.Contains("textLabel \"Beat five fighters to open the next tier.\"", help);
            // The other submenu's page text must not be on the screen.
            Assert.DoesNotContain("Choose a difficulty", help);
        }
    }

    // The step that the server saved for a player resumes at the last step marked for syncing before it; 255 marks it done.
    [Fact]
    public void TheTutorialRunsItsStepsInOrderAndResumesFromTheLastSyncedStep()
    {
        Player.Reset();
        new GameObject("GymManager").AddComponent<GymManager>();
        TutorialManager tutorial = new GameObject("TutorialManager").AddComponent<TutorialManager>();
        Player.Frame();

        // Enumerable.Range(1, 39) yields 1 through 39, so the steps must be numbered in order with
        // no gaps or repeats.
        Assert.Equal(Enumerable.Range(1, 39), tutorial.TutorialData.tutorialSteps.Select(step => (int)step.StepID));
        tutorial.SyncTutorial(25);
        // Syncing step 25 stores 22, the last step before it that is marked for syncing.
        Assert.Equal(22, PlayerPrefs.GetInt("sync_tutorial_key1"));
        Assert.True(tutorial.isTutorial);
        tutorial.SyncTutorial(255);
        // Syncing 255 ends the tutorial.
        Assert.False(tutorial.isTutorial);
    }
}
