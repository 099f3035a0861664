// The fighters' jobs run as a person runs them through the start's commands: the roster and a fighter's info, recruiting (from the
// list, after a refresh, with the points distribution, as a custom fighter), customizing a look, releasing, tactics, talents and a
// guest coach; then the rules and refusals they rest on.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Common.Enums;
using Common.Operations.DataTransferObjects;
using Common.Types;
using I2.Loc;
using UnityEngine;
using Xunit;

/// <summary>
/// Scripted runs through Game.Run move from the hub to the roster, a fighter's info pages, the
/// recruit list, the points distribution and the look editor, and then check the server request
/// lines and the screen dumps in the returned log. Command lists are built from small pieces
/// (OpenFighter, OpenRecruit and Swipes) and joined in order by Run. Screens drops the text before
/// the first marker, so index 0 is the start's main screen and index 1 is the test's first screen
/// command. The rule tests at the end check refusals with a reshaped served player, and one theory
/// builds a history row directly, with no run.
/// </summary>
public class FightersTests
{
    private const string Main = "UI Root/Main_Bundle/screensScrollView/Main/";
    private const string Roster = "UI Root/Roster_Index_Bundle/screensScrollView/Roster_Index/FightersTablePrefab";
    private const string Info = "UI Root/Fighter_Information_Bundle/screensScrollView/";
    private const string Recruit = "UI Root/Roster_Recruit_Bundle/screensScrollView/Roster_Recruit";
    /// <summary>
    /// The recruit cards are the grid items; [n] picks the n-th card, counting from 1.
    /// </summary>
    private const string Recruits = Recruit + "/scrollViewManager/mGrid/itemPrefab";
    private const string Points = "UI Root/Roster_PointsDistribution_Bundle/screensScrollView/Roster_PointsDistribution";
    private const string Look = "UI Root/Roster_CharacterCustomization_Bundle/screensScrollView/Roster_CharacterCustomization";
    private const string Popup = "UI Root/PopupSystem/messagePopup";

    // From the hub to the fighter's info (the n-th card of the roster).
    private static string[] OpenFighter(int n)
    {
        // The last wait lets the info screen come up before the next command runs; n indexes the
        // roster grid from 1.
        return new[] { "click " + Main + "rosterButton", "wait 1", "click " + Roster + "/fighterGrid/fighterItem[" + n + "]", "wait 2" };
    }

    // From the hub to the recruit list.
    private static readonly string[] OpenRecruit =
    {
        "click " + Main + "rosterButton", "wait 1", "call " + Roster + " OnRecruit", "wait 2"
    };

    private static string[] Swipes(int count)
    {
        // Swipes(3) gives three "swipe left" commands and one "wait 1". On the info screen, 2
        // swipes reach the tactics page, 3 the history, 4 the talents and 5 the guest coach.
        return Enumerable.Repeat("swipe left", count).Append("wait 1").ToArray();
    }

    private static string Run(Game game, params string[][] parts)
    {
        // The pieces are joined in the order given into one command list, so one run plays the
        // whole path.
        return game.Run(parts.SelectMany(p => p).ToArray());
    }

    // The screens printed by the test's own `screen` commands, from 1 (0: the main screen the start prints once it is up).
    private static string[] Screens(string log)
    {
        // The text before the first marker is only the start's output before any dump, so it is
        // dropped.
        return log.Split("--- screen ---").Skip(1).ToArray();
    }

    [Fact]
    public void RosterCardOpensTheFightersInformationAndSwipingShowsHisFightHistory()
    {
        using (var game = new Game())
        {
            // The information page is dumped before the swipes, and the history grid after them.
            string[] screens = Screens(Run(game, OpenFighter(1), new[] { "screen " + Info + "Fighter_Information/informationData" }, Swipes(3),
                new[] { "screen " + Info + "Fighter_History/scrollViewManager/mGrid" }));
            Assert.Contains("informationData/weightClassLabel \"Welterweight\"", screens[1]);
            Assert.Contains("informationData/cityLabel \"Rio de Janeiro\"", screens[1]);
            Assert.Contains("informationData/winLabel \"5\"", screens[1]);
            Assert.Contains("itemPrefab[1]/opponentLabel \"Ivan Petrov\"", screens[2]);
            Assert.Contains("itemPrefab[1]/resultLabel \"Win by Points\"", screens[2]);
            // The third row is a loss, so its result shows the "defeated" key, while the first row
            // shows a win with its kind.
            Assert.Contains("itemPrefab[3]/opponentLabel \"Rafael Costa\"", screens[2]);
            Assert.Contains("itemPrefab[3]/managerLabel \"Ana Costa\"", screens[2]);
            Assert.Contains("itemPrefab[3]/resultLabel \"Game/Fight/defeated\"", screens[2]);
        }
    }

    [Fact]
    public void RecruitingAFighterOfTheListPutsHimOnTheRoster()
    {
        using (var game = new Game())
        {
            // GoToDistribution on a listed recruit only asks for confirmation; Yes recruits him,
            // and a success popup shows before the return to the roster.
            string log = Run(game, OpenRecruit, new[] { "click " + Recruits + "[2]", "wait 1", "call " + Recruit + " GoToDistribution", "wait 1",
                "call " + Popup + " YesBtnClicked", "wait 2", "screen " + Recruit + "/successPopupPrefab",
                "call " + Recruit + "/successPopupPrefab CloseSuccess", "wait 1", "call UI Root/TitleWithCross OnBackButton", "wait 2", "screen " + Roster });
            string[] screens = Screens(log);
            Assert.Contains("[GameServer] FighterRecruit (8) {142: 301}", log);
            Assert.Contains("description \"You recruited Tomasz Nowak!\"", screens[1]);
            Assert.Contains("fighterItem[3]/nameLabel \"TOMASZ NOWAK\"", screens[2]);
            // The roster goes from 2 to 3 fighters, out of 4 places.
            Assert.Contains("rosterCountLabel \"3/4\"", screens[2]);
        }
    }

    [Fact]
    public void RefreshingTheRecruitsForCreditsShowsTheNewOnes()
    {
        using (var game = new Game())
        {
            // The refresh first shows its price in a popup, and the request goes out only after
            // Yes.
            string log = Run(game, OpenRecruit, new[] { "call " + Recruit + " RefreshQueueClicked", "wait 1", "screen " + Popup,
                "call " + Popup + " YesBtnClicked", "wait 3", "screen " + Recruit + "/scrollViewManager/mGrid" });
            string[] screens = Screens(log);
            Assert.Contains("CurrencyPrice/tokensLabel \"5\"", screens[1]);
            Assert.Contains("[GameServer] RefreshRecruits (77) {}", log);
            Assert.Contains("/nameLabel \"OLEG SIDOROV\"", screens[2]);
            Assert.Contains("/nameLabel \"JAKE HARLAN\"", screens[2]);
            Assert.DoesNotContain("TOMASZ NOWAK", screens[2]);
        }
    }

    [Fact]
    public void RecruitingManuallyDistributesThePoolAndTheRestGoesToTheFightersSkills()
    {
        using (var game = new Game())
        {
            // The first element of the distribution is the punches skill; the plus button is
            // pressed twice on it.
            string plus = "call " + Points + "/grid/grid/elementPrefab[1] OnPlus";
            string log = Run(game, OpenRecruit, new[] { "click " + Recruits + "[3]", "wait 1", "call " + Recruit + " GoToDistribution", "wait 2",
                plus, plus, "wait 1", "screen " + Points, "call " + Points + " AcceptPressed", "wait 1", "call " + Popup + " YesBtnClicked", "wait 2",
                "call " + Recruit + "/successPopupPrefab CloseSuccess", "wait 1", "call UI Root/TitleWithCross OnBackButton", "wait 2", "screen " + Roster });
            string[] screens = Screens(log);
            Assert.Contains("elementPrefab[1]/skillNameLabel \"Punches\"", screens[1]);
            Assert.Contains("elementPrefab[1]/pointsLabel \"2\"", screens[1]);
            // Two points placed out of the pool of 40 leave 38.
            Assert.Contains("poolLabel \"38\"", screens[1]);
            // The pool of 40 all placed: on the punches and, the rest, on the fighter's own skills (2, 3, 9, 8 and 45, 55, 40 at first).
            var sent = Regex.Match(log, @"FighterRecruitManually \(71\) \{142: 302, 151: \{([^}]*)\}\}").Groups[1].Value
                .Split(", ").Select(pair => pair.Split(": ")).ToDictionary(kv => int.Parse(kv[0]), kv => int.Parse(kv[1]));
            // The sent map must hold exactly these seven skill keys, whatever order they are
            // listed in.
            Assert.Equal(new[] { 2, 3, 4, 5, 6, 8, 9 }, sent.Keys.OrderBy(k => k));
            // The sum must be 180, the starting total of 140 plus the whole pool of 40, so no
            // point is lost or added.
            Assert.Equal(140 + 40, sent.Values.Sum());
            // Key 2 keeps at least the 2 points placed by hand.
            Assert.True(sent[2] >= 2);
            Assert.Contains("fighterItem[3]/nameLabel \"HIRO SATO\"", screens[2]);
        }
    }

    [Fact]
    public void CustomFighterGetsANameAndLookOfHisOwnThenJoinsTheRoster()
    {
        using (var game = new Game())
        {
            // Saving is tried three times. With no name it asks for one, with the one-letter first
            // name "K" it asks for a longer one, and with "Kenji" and a changed skin it goes
            // through.
            string save = "call " + Look + " SaveFighterAppearance";
            string log = Run(game, OpenRecruit, new[] { "click " + Recruits + "[1]", "wait 1", "call " + Recruit + " GoToDistribution", "wait 2",
                "call " + Look + " SetNew", "wait 1", save, "wait 1", "screen " + Popup, "call " + Popup + " OkBtnClicked",
                "type " + Look + "/firstNameInput K", "type " + Look + "/lastNameInput Tanaka", save, "wait 1", "screen " + Popup, "call " + Popup + " OkBtnClicked",
                "type " + Look + "/firstNameInput Kenji", "call " + Look + " SwitchSkinUp", save, "wait 3",
                "call " + Recruit + "/successPopupPrefab CloseSuccess", "wait 1", "call UI Root/TitleWithCross OnBackButton", "wait 2", "screen " + Roster });
            string[] screens = Screens(log);
            Assert.Contains("textLabel \"Screens/CharacterCustomization/chooseName\"", screens[1]);
            Assert.Contains("textLabel \"Screens/CharacterCustomization/longerName\"", screens[2]);
            // Only the last save reaches the server; the two refused saves send nothing.
            Assert.Single(Regex.Matches(log, @"\[GameServer\] UpdateAppearance "));
            // Fighter 303 is sent with the new names and the look fields, then recruited in its
            // own request.
            Assert.Matches(@"UpdateAppearance \(50\) \{142: 303, 141: \{[^}]*\}, 143: 2, 144: 1, 145: Kenji, 147: Tanaka\}", log);
            Assert.Contains("[GameServer] FighterRecruit (8) {142: 303}", log);
            Assert.Contains("fighterItem[3]/nameLabel \"KENJI TANAKA\"", screens[3]);
        }
    }

    [Fact]
    public void ExistingFightersLookIsCustomizedFromTheRoster()
    {
        using (var game = new Game())
        {
            // SetExisting opens the look editor for a roster fighter; the second card, Dan
            // Kowalski, is picked, and his last name is shortened.
            string log = Run(game, OpenRecruit, new[] { "click " + Recruits + "[1]", "wait 1", "call " + Recruit + " GoToDistribution", "wait 2",
                "call " + Look + " SetExisting", "wait 2", "click " + Roster + "/fighterGrid/fighterItem[2]", "wait 2", "screen " + Look,
                "type " + Look + "/lastNameInput Kowal", "call " + Look + " SaveFighterAppearance", "wait 2", "screen " + Popup,
                "call " + Popup + " OkBtnClicked", "wait 2", "click " + Main + "rosterButton", "wait 1", "screen " + Roster });
            string[] screens = Screens(log);
            // The editor starts filled with the fighter's current last name, and its button reads
            // Apply rather than a recruit action.
            Assert.Contains("lastNameInput/label \"Kowalski\"", screens[1]);
            Assert.Contains("buttonLabel \"Apply\"", screens[1]);
            Assert.Matches(@"UpdateAppearance \(50\) \{142: 102, .*145: Dan, 147: Kowal\}", log);
            Assert.Contains("textLabel \"Screens/CharacterCustomization/success\"", screens[2]);
            Assert.Contains("fighterItem[2]/nameLabel \"DAN KOWAL\"", screens[3]);
        }
    }

    [Fact]
    public void ReleasingAFighterAsksForTheShownPhraseThenTheRosterHasOneFewer()
    {
        const string Secure = "UI Root/PopupSystem/secureDeletePopup";
        // Dan is training in the served player; a fighter in training can't be released.
        using (var game = new Game().Player(p => p["Trainings"]["items"] = new System.Text.Json.Nodes.JsonArray()))
        {
            string kick = "call " + Info + "Fighter_Information KickFighterPrompt";
            // Two release attempts are made: "REMOVE" does not match the phrase and is refused,
            // while "delete" in lower case passes, so the match here does not depend on case.
            string log = Run(game, OpenFighter(2), new[] { kick, "wait 1", "screen " + Secure, "type " + Secure + "/input REMOVE",
                "call " + Secure + " YesBtnClicked", "wait 1", "screen " + Popup, "call " + Popup + " OkBtnClicked",
                kick, "wait 1", "type " + Secure + "/input delete", "call " + Secure + " YesBtnClicked", "wait 2", "screen " + Popup,
                "call " + Popup + " OkBtnClicked", "wait 2", "screen " + Roster });
            string[] screens = Screens(log);
            Assert.Contains("secureLabel \"Type DELETE to confirm\"", screens[1]);
            Assert.Contains("textLabel \"Screens/Popup/game_noMatchKeyphrase\"", screens[2]);
            // Only the second attempt sends a removal, and it is for fighter 102.
            Assert.Single(Regex.Matches(log, @"\[GameServer\] FighterRemove "));
            Assert.Contains("[GameServer] FighterRemove (16) {142: 102}", log);
            Assert.Contains("textLabel \"Dan has left your gym.\"", screens[3]);
            // The roster drops from 2 fighters to 1.
            Assert.Contains("rosterCountLabel \"1/4\"", screens[4]);
            Assert.DoesNotContain("DAN KOWALSKI", screens[4]);
        }
    }

    [Fact]
    public void MovedTacticsSliderIsSentWithTheFightersOtherTacticsWhenLeaving()
    {
        // The third discipline's grid holds the ground tactics, with Submissions as its first bar.
        const string Ground = Info + "Fighter_Tactics/scrollView/disciplinePrefab[3]/disciplineGrid";
        using (var game = new Game())
        {
            // The slider is moved to 0.9 and the screen is left with the back button, which is
            // when the tactics are sent.
            string log = Run(game, OpenFighter(1), Swipes(2), new[] { "screen " + Ground, "slide " + Ground + "/percentBarPrefab[1]/thumbSlider 0.9",
                "wait 1", "screen " + Ground, "call UI Root/TitleWithCross OnBackButton", "wait 1" });
            string[] screens = Screens(log);
            Assert.Contains("percentBarPrefab[1]/titleLabel \"Submissions\"", screens[1]);
            Assert.Contains("percentBarPrefab[1]/valueLabel \"0.5\"", screens[1]);
            Assert.Contains("percentBarPrefab[3]/valueLabel \"0.3\"", screens[1]);
            Assert.Contains("stringBarPrefab/valueLabel \"Control\"", screens[1]);
            Assert.Contains("percentBarPrefab[1]/valueLabel \"0.9\"", screens[2]);
            // Slider values are sent as whole percents: 0.9 becomes 90, and the unmoved 0.5 and
            // 0.3 go out as 50 and 30, alongside the fighter's other tactic entries.
            Assert.Matches(@"\[GameServer\] UpdateFighterTactic \(29\) \{142: 101, 126: \{24: 1, 2: 60, 3: 40, .*13: 90, 14: 50, 16: 30, 23: 25", log);
        }
    }

    [Fact]
    public void TalentIsDeactivatedAndActivatedAndALockedSlotTellsItsLevel()
    {
        const string Talents = Info + "Fighter_Talents";
        using (var game = new Game())
        {
            // The first talent button is clicked twice, turning the talent off and then on again;
            // the second button is a locked slot and only shows its tooltip.
            string log = Run(game, OpenFighter(1), Swipes(4), new[] { "screen " + Talents + "/btns[1]", "click " + Talents + "/btns[1]", "wait 1",
                "click " + Talents + "/btns[1]", "wait 1", "click " + Talents + "/btns[2]", "wait 1", "screen " + Talents });
            string[] screens = Screens(log);
            Assert.Contains("btns[1]/nameDisplay \"Iron Chin\"", screens[1]);
            // The deactivation must be sent before the reactivation.
            Assert.True(log.IndexOf("ChangeTalent (36) {90: False, 142: 101, 89: 0}") < log.IndexOf("ChangeTalent (36) {90: True, 142: 101, 89: 0}"));
            Assert.Contains("Fighter_Talents/toolTitle \"Game/Talent/locked\"", screens[2]);
            Assert.Contains("Fighter_Talents/toolDesc \"Unlocks at level 3\"", screens[2]);
            // The locked slot sends nothing, so there are exactly two talent requests.
            Assert.Equal(2, Regex.Matches(log, @"\[GameServer\] ChangeTalent ").Count);
        }
    }

    [Fact]
    public void GuestCoachHiredForTheShownFighterStartsHisCooldownAndShowsHisBoost()
    {
        const string Coach = Info + "Fighter_GuestCoach";
        using (var game = new Game())
        {
            // The coach is hired for fighter 2, the one whose info is open, after a Yes on the
            // confirmation popup.
            string log = Run(game, OpenFighter(2), Swipes(5), new[] { "screen " + Coach, "click " + Coach + "/Grid/guestCoach1", "wait 1",
                "screen " + Popup, "call " + Popup + " YesBtnClicked", "wait 2", "screen " + Coach });
            string[] screens = Screens(log);
            // Before the hire, no cooldown curtain is shown.
            Assert.DoesNotContain("cdCurtain", screens[1]);
            Assert.Contains("textLabel \"Hire champion Rocky Marquez as Guest Coach?\"", screens[2]);
            Assert.Contains("[GameServer] HireGuestCoach (42) {142: 102, 153: 1}", log);
            Assert.Contains("Fighter_GuestCoach/cdCurtain", screens[3]);
            // Right after the hire, the cooldown reads 59 minutes, followed by the localized unit
            // key.
            Assert.Matches("cdLeftLabel \"59 Game/Common/minutes", screens[3]);
            Assert.Contains("activeEffect \"Punches increased by 15%\"", screens[3]);
        }
    }

    [Fact]
    public void RecruitingIsRefusedWhenTheRosterIsFullAndRefreshingWithoutTheCredits()
    {
        using (var game = new Game().Player(p =>
        {
            // Marking the third and fourth served fighters as recruited fills the 4 roster places.
            p["Fighters"]["items"][2]["IsRecruited"] = true;
            p["Fighters"]["items"][3]["IsRecruited"] = true;
            // The second countable item drops to 3, below the refresh price of 5 seen in the
            // refresh test.
            p["CountableItems"][1]["Count"] = 3;
        }))
        {
            string log = Run(game, OpenRecruit, new[] { "click " + Recruits + "[2]", "wait 1", "call " + Recruit + " GoToDistribution", "wait 1",
                "screen " + Popup, "call " + Popup + " OkBtnClicked", "call " + Recruit + " RefreshQueueClicked", "wait 1",
                "call " + Popup + " YesBtnClicked", "wait 1", "screen " + Popup });
            string[] screens = Screens(log);
            // The full roster is refused at GoToDistribution, before any recruit request.
            Assert.Contains("textLabel \"Screens/Popup/roaster_full\"", screens[1]);
            Assert.Contains("textLabel \"You don't have enough currency for this purchase.\"", screens[2]);
            Assert.DoesNotContain("[GameServer] FighterRecruit", log);
            Assert.DoesNotContain("[GameServer] RefreshRecruits", log);
        }
    }

    [Theory]
    [InlineData(101, FightResult.RedWinner, FightResultTypesEnum.KO, "Ivan Petrov", true)]
    [InlineData(101, FightResult.BlueWinner, FightResultTypesEnum.Submission, "Ivan Petrov", false)]
    [InlineData(501, FightResult.RedWinner, FightResultTypesEnum.KO, "Marco Silva", false)]
    [InlineData(501, FightResult.BlueWinner, FightResultTypesEnum.Points, "Marco Silva", true)]
    [InlineData(101, FightResult.Tie, FightResultTypesEnum.Draw, "Ivan Petrov", false)]
    public void FightHistoryRowShowsTheOpponentAndTheResultFromTheSideOfTheFighterWhoseHistoryItIs(long fighterId, FightResult result,
        FightResultTypesEnum winType, string opponent, bool won)
    {
        // Fighter 101 is the red side and 501 the blue. For 101 the opponent is Ivan Petrov, and
        // for 501 it is Marco Silva. For example, 101 with RedWinner counts as a win and shows
        // "win by KO".
        var fight = new FightHistoryDTO(9001, 101, 501, (byte)winType, result, 1796852924, 0, "Marco Silva", "Ivan Petrov", "Ana Costa", true);
        var row = new GameObject("row").AddComponent<FightHistoryElement>();
        // The row takes the fight paired with the ID of the fighter whose history it is, and that
        // ID decides the side.
        row.UpdateData(new KeyValuePair<FightHistoryDTO, long>(fight, fighterId));

        Assert.Equal(opponent, Label(row, "opponentLabel"));
        Assert.Equal("Ana Costa", Label(row, "managerLabel"));
        // A tie shows the draw text whatever the side; otherwise the row shows a win with its kind
        // for the winner, or "defeated".
        string expected = result == FightResult.Tie ? ScriptLocalization.Game_Fight.draw
            : won ? string.Format(ScriptLocalization.Game_Fight.winBy, winType.ToString()) : ScriptLocalization.Game_Fight.defeated;
        Assert.Equal(expected, Label(row, "resultLabel"));
        // The date label shows the fight's seconds turned into a date, printed in the short date
        // form.
        Assert.Equal(Obravel.Common.CustomDate.DateTimeFromSeconds(1796852924).ToShortDateString(), Label(row, "dateLabel"));
    }

    private static string Label(Component row, string name)
    {
        // The child is looked up by its direct name under the row, and its UILabel text is
        // returned.
        return row.transform.Find(name).GetComponent<UILabel>().text;
    }
}
