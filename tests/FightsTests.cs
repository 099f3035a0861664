// Fights through the start's commands: the hub's fight menu, a quick match replayed from the server's record to its result and back
// to the hub, the checks before a match, a friend's fighter and leaving the replay for its result, the next opponent, a campaign
// fight and gym vs gym; then the rules the replay rests on (the fight record read into rounds, the breakdowns, the move data).
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Scripts.User;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Types;
using UnityEngine;
using Xunit;

public class FightsTests : StorageFixture
{
    private const string Main = "UI Root/Main_Bundle/screensScrollView/Main/";
    private const string Tiles = "UI Root/Fight_IndexFirst_Bundle/screensScrollView/Fight_IndexFirst/Grid/";
    private const string Difficulties = "UI Root/Fight_Quick_Difficulty_Bundle/screensScrollView/Fight_Quick_Difficulty/";
    /// <summary>
    /// This grid path follows several screen paths, so both fighter-select screens share it.
    /// </summary>
    private const string Fighters = "/FightersTablePrefab/fighterGrid/fighterItem";
    private const string QuickFighters = "UI Root/Fight_Quick_FighterSelect_Bundle/screensScrollView/Fight_Quick_FighterSelect" + Fighters;
    private const string Found = "UI Root/Fight_Quick_Found_Bundle/screensScrollView/Fight_Quick_Found";
    private const string Breakdown = "UI Root/Fight_Arena_Breakdown_Bundle/screensScrollView/Fight_Arena_Breakdown";
    private const string Result = "UI Root/Fight_Arena_Result_Bundle/screensScrollView/Fight_Arena_Result";
    /// <summary>
    /// TitleWithCross[2] is the second title bar, whose timer counts down before a fight;
    /// interrupting it starts the fight without waiting out the countdown.
    /// </summary>
    private const string Ready = "call UI Root/TitleWithCross[2] InterruptTimer";

    /// <summary>
    /// Opens the fight menu from the hub and presses one tile; tests put their own commands after
    /// the array this returns.
    /// </summary>
    private static string[] Tile(string name)
    {
        // The tile is pressed with Click and then finishes with its release animation, after which
        // the two-second wait lets the next screen open.
        return new[] { "click " + Main + "fightButton", "wait 1", "call " + Tiles + name + " Click", "call " + Tiles + name + " AnimationFinished ButtonReleased", "wait 2" };
    }

    private static string[] Screens(string log)
    {
        return log.Split("--- screen ---");
    }

    [Fact]
    public void QuickMatchReplaysTheRecordToItsResultAndReturnsToTheHubWithTheRewardAndRecord()
    {
        using (var game = new Game())
        {
            // The breakdown button is pressed twice, once for each breakdown screen the replay
            // shows; tapping the result and pressing the breakdown once more leads back to the
            // hub.
            string log = game.Run(Tile("BigSelect_Screens/Titles/quickMatch").Concat(new[]
            {
                "call " + Difficulties + "difficultyGrid/difficultyItem[1] OnButtonClicked", "wait 2", "click " + QuickFighters + "[1]", "wait 3",
                "screen " + Found, "call " + Found + " Fight", "wait 3", "screen", Ready, "wait 2", "tap", "wait 14", "call " + Breakdown + " ButtonClicked",
                "wait 10", "call " + Breakdown + " ButtonClicked", "wait 10", "screen",
                "call " + Result + " ScreenTapped", "wait 6", "call " + Breakdown + " ButtonClicked", "wait 3", "screen"
            }).ToArray());
            // The first screen command lands at index 2 and each later one a place further on.
            string[] screens = Screens(log);

            // difficultyItem[1] sends 149: 2 and fighter 101 as 167.
            Assert.Contains("[GameServer] GetFighterOpponent (25) {149: 2, 167: 101}", log);
            Assert.Contains("FighterTablePrefab(Clone)/fighterName \"Ivan Petrov\"", screens[2]);
            Assert.Contains("/Fighter_Information/informationData/associationLabel \"Street League\"", screens[3]);
            // Only the start of the timer is matched, so the test holds for any value in the
            // fifties of the second minute.
            Assert.Contains("TitleWithCross[2]/TimerLabel \"02:5", screens[3]);
            // The fight request names the player's fighter 101 and the opponent 501.
            Assert.Contains("[GameServer] Fight (24) {149: 2, 142: 101, 38: 501}", log);
            // Assert.Single needs exactly one line of this start-of-round log, with the storage
            // limit of 300 and the record's 95.
            Assert.Single(log.Split('\n'), line => line.StartsWith("[Fight] Start Round - Storage time - 300, DTO time - 95"));
            // Each round's score is followed by a space, the last one too, so three rounds give
            // the trailing space inside the quotes.
            Assert.Contains(Result + "/score \"(10-9) (10-9) (10-9) \"", screens[4]);
            Assert.Contains(Result + "/gold \"+150\"", screens[4]);
            Assert.Contains(Result + "/popularity \"+300\"", screens[4]);
            Assert.Contains(Result + "/winsLabel/winsLabel \"6\"", screens[4]);
            // The hub's totals are read after returning, so they include the reward from the
            // result screen.
            Assert.Contains(Main + "goldLabel \"5,050\"", screens[5]);
            Assert.Contains(Main + "popularityLabel \"420\"", screens[5]);
        }
    }

    [Fact]
    public void QuickMatchRefusesALockedDifficultyAndOneThePlayerCannotPayForWithoutAskingTheServer()
    {
        // The first countable item is set to 50, which the asserts show is too little cash for
        // Easy.
        using (var game = new Game().Player(p => p["CountableItems"][0]["Count"] = 50))
        {
            string log = game.Run(Tile("BigSelect_Screens/Titles/quickMatch").Concat(new[]
            {
                "call " + Difficulties + "difficultyGrid/difficultyItem[3] OnButtonClicked", "wait 1", "screen UI Root/PopupSystem",
                "call UI Root/PopupSystem/messagePopup OkBtnClicked", "call " + Difficulties + "difficultyGrid/difficultyItem[1] OnButtonClicked", "wait 2",
                "click " + QuickFighters + "[1]", "wait 2", "screen UI Root/PopupSystem"
            }).ToArray());
            string[] screens = Screens(log);

            // difficultyItem[3] is locked by the gym and refused with a popup before anything else
            // happens.
            Assert.Contains("messagePopup/textLabel \"Screens/Popup/difficulty_lockedWithGym\"", screens[2]);
            Assert.Contains("messagePopup/textLabel \"You don't have enough cash for the Easy difficulty.\"", screens[3]);
            // Neither refusal sends a request for an opponent.
            Assert.DoesNotContain("GetFighterOpponent", log);
        }
    }

    [Fact]
    public void AFriendsFighterIsFoughtAndLeavingTheReplayShowsItsResult()
    {
        const string Friends = "UI Root/Fight_Quick_FriendsSelect_Bundle/screensScrollView/Fight_Quick_FriendsSelect/scrollViewManager/mGrid/itemPrefab";
        const string FriendFighters = "UI Root/Fight_Quick_FriendlyFighterSelect_Bundle/screensScrollView/Fight_Quick_FriendlyFighterSelect" + Fighters;
        using (var game = new Game())
        {
            // The top difficulty leads to friends; the friend's one fighter is clicked without an
            // index, then the player's own fighter, and the drawer's exit is confirmed mid-replay.
            string log = game.Run(Tile("BigSelect_Screens/Titles/quickMatch").Concat(new[]
            {
                "call " + Difficulties + "topDifficultyGrid/difficultyItem OnButtonClicked", "wait 3", "call " + Friends + "[2] OnFightOffline", "wait 3",
                "click " + FriendFighters, "wait 3", "click " + QuickFighters + "[1]", "wait 3", Ready, "wait 12",
                "call FightDrawerMenu OnExit", "wait 1", "call UI Root/PopupSystem/messagePopup YesBtnClicked", "wait 3", "screen"
            }).ToArray());
            string[] screens = Screens(log);

            // The friends request lists friend 4, the second item in the friends list.
            Assert.Contains("[GameServer] FriendsFighters (67) {0: [4]}", log);
            // The top difficulty sends 149: 1, and the opponent is the friend's fighter 602.
            Assert.Contains("[GameServer] Fight (24) {149: 1, 142: 101, 38: 602}", log);
            Assert.Contains(Result + "/score \"(9-10) (9-10) \"", screens[2]);
            // Leaving the replay still shows the loss with its record and trophy change.
            Assert.Contains(Result + "/lossesLabel \"3\"", screens[2]);
            Assert.Contains(Result + "/trophies \"-8\"", screens[2]);
        }
    }

    [Fact]
    public void AGymOfAHigherTierPaysForTheNextOpponent()
    {
        // new JsonArray(2) builds an array holding the single value 2, not an empty array of
        // length two.
        using (var game = new Game().Player(p => { p["GymTypes"] = new JsonArray(2); p["StorageGymTypeId"] = 2; }))
        {
            string log = game.Run(Tile("BigSelect_Screens/Titles/quickMatch").Concat(new[]
            {
                "call " + Difficulties + "difficultyGrid/difficultyItem[1] OnButtonClicked", "wait 2", "click " + QuickFighters + "[1]", "wait 3",
                "call " + Found + " NextOpponent", "wait 3", "screen " + Found
            }).ToArray());
            string found = Screens(log)[2];

            // The next-opponent request carries the same difficulty and fighter as the first
            // search.
            Assert.Contains("[GameServer] NextFighterOpponent (40) {149: 2, 142: 101}", log);
            Assert.Contains("FighterTablePrefab(Clone)/fighterName \"Jorge Alves\"", found);
            // The higher tier's next opponent is priced at 4,950.
            Assert.Contains("CurrencyPrice/goldLabel \"4,950\"", found);
        }
    }

    [Fact]
    public void CampaignShowsItsTiersAndFightsTheNextOpenFighterToItsResult()
    {
        const string Index = "UI Root/Fight_Campaign_Index_Bundle/screensScrollView/Fight_Campaign_Index";
        using (var game = new Game())
        {
            // The two-second wait lets the campaign index fill its tiers before the grid is
            // dumped.
            string log = game.Run(Tile("BigSelect_Screens/Titles/campain").Concat(new[]
            {
                "wait 2", "screen " + Index + "/Grid", "call " + Index + "/Grid/tierPrefab[1]/grid/GridItemPrefab[3] OnClickItem", "wait 1", "call " + Index + " ShowInfo",
                "wait 2", "call UI Root/Fighter_Information_Bundle/screensScrollView/Fighter_Information FightButtonClicked", "wait 3",
                "click UI Root/CampaignFighterSelect_Bundle/screensScrollView/CampaignFighterSelect" + Fighters + "[1]", "wait 3", Ready, "wait 20", "screen"
            }).ToArray());
            string[] screens = Screens(log);

            Assert.Contains("tierPrefab[1]/tierNameLabel \"amateur league\"", screens[2]);
            Assert.Contains("tierPrefab[1]/grid/GridItemPrefab[3]/name \"Abe Cole\"", screens[2]);
            // The fighter after the next open one is shown as locked.
            Assert.Contains("tierPrefab[1]/grid/GridItemPrefab[4]/name \"Game/Common/locked\"", screens[2]);
            // The campaign fight names the chosen opponent 1003.
            Assert.Contains("[GameServer] CampaignFight (45) {142: 101, 38: 1003}", log);
            // A campaign fight shows no win-loss record on its result.
            Assert.Contains(Result + "/record \"Game/Fight/campaign_no_record\"", screens[3]);
            Assert.Contains(Result + "/gold \"+9000\"", screens[3]);
        }
    }

    [Fact]
    public void GymVsGymTakesSevenFightersLetsThePlayerPickAfterALostRoundAndPlaysEachRoundToTheResult()
    {
        const string Select = "UI Root/Fight_Gym_FightersSelect_Bundle/screensScrollView/Fight_Gym_FightersSelect";
        const string Fight = "UI Root/Fight_Gym_Fight_Bundle/screensScrollView/Fight_Gym_Fight";
        const string Defeated = "call " + Fight + "/OpponentsWidgetsGrid/fighterWidgetPrefab[1] DefeatAnimDone";
        // One fighter ticked first brings the not-enough popup; Enumerable.Range(2, 6) then ticks
        // fighters 2 to 7, making seven with the first. Fighter 1 loses a round, fighter 2 is
        // picked, and four opponent defeats follow.
        var commands = Tile("BigSelect_Gym vs Gym").Concat(new[]
        {
            "call UI Root/PopupSystem/messagePopup OkBtnClicked", "wait 3", "call " + Select + Fighters + "[1] OnTick", "call " + Select + " OnFight", "wait 1",
            "screen UI Root/PopupSystem", "call UI Root/PopupSystem/messagePopup OkBtnClicked"
        }).Concat(Enumerable.Range(2, 6).Select(i => "call " + Select + Fighters + "[" + i + "] OnTick")).Concat(new[]
        {
            "call " + Select + " OnFight", "wait 3", "screen UI Root/Fight_Gym_Found_Bundle", "call UI Root/Fight_Gym_Found_Bundle/screensScrollView/Fight_Gym_Found OnFight",
            "wait 4", "call " + Fight + "/PlayerWidgetsGrid/fighterWidgetPrefab[1] Clicked", "call " + Fight + " Ready", "wait 6",
            "call " + Fight + "/PlayerWidgetsGrid/fighterWidgetPrefab[1] DefeatAnimDone", "wait 4", "screen " + Fight,
            "call " + Fight + "/PlayerWidgetsGrid/fighterWidgetPrefab[2] Clicked", "call " + Fight + " Ready", "wait 6",
            Defeated, "wait 7", Defeated, "wait 7", Defeated, "wait 7", Defeated, "wait 14", "screen"
        });
        using (var game = new Game().Player(p =>
        {
            JsonArray fighters = p["Fighters"]["items"].AsArray();
            // A JsonNode can have only one parent, so each recruit is deep-cloned before being
            // added; adding the same node would throw.
            foreach (JsonNode recruit in p["RefreshRecruitsResponse.Fighters"]["items"].AsArray())
                fighters.Add(recruit.DeepClone());
            // Every fighter is marked recruited so that all of them, the added recruits too, can
            // be chosen.
            foreach (JsonNode fighter in fighters)
                fighter["IsRecruited"] = true;
            p["Trainings"]["items"] = new JsonArray();
        }))
        {
            string log = game.Run(commands.ToArray());
            string[] screens = Screens(log);

            Assert.Contains("messagePopup/textLabel \"Screens/Popup/figthers_notEnough\"", screens[2]);
            Assert.Contains("FighterTablePrefab(Clone)/association \"Red Square Fight Club\"", screens[3]);
            // The challenge sends the seven chosen ids and gets back 77, which each later round
            // request carries as 29.
            Assert.Contains("[GameServer] StartGymVsGymChallenge (32) {65: [101, 102, 301, 302, 303, 304, 305], 38: 9, 85: 1} -> 0 {29: 77}", log);
            // \d accepts any last digit of the opponent's id, which the assert does not fix.
            Assert.Matches(@"StartGymVsGymFight \(33\) \{47: 70\d, 29: 77, 92: 101\} -> 0 \{60: 1,", log);
            // After the player's first fighter is defeated, the opponent has one point.
            Assert.Contains(Fight + "/opponentScoreLabel \"1\"", screens[4]);
            Assert.Contains(Fight + "/PlayerWidgetsGrid/fighterWidgetPrefab[1]/fighterData/decPercentage \"40%\"", screens[4]);
            // Splitting on the text gives one more piece than it occurs, so a length of five minus
            // one means fighter 102 won four rounds answered with 60: 0.
            Assert.Equal(4, log.Split("29: 77, 92: 102} -> 0 {60: 0,").Length - 1);
            // The four wins by the second fighter give the player four points at the end.
            Assert.Contains(Fight + "/playerScoreLabel \"4\"", screens[5]);
            Assert.Contains("Fight_Gym_Result/gold \"+100\"", screens[5]);
        }
    }

    #region The replay's rules

    // Moves 4 (cross, 0.8 s, head) and 9 (roundhouse kick, 1.1 s, kicks); outcomes 3 (blocked) and 5 (landed); rounds last 300 s at most.
    private static void FightTables()
    {
        // Two rows, each written with its id, duration and move group, then given a name in column
        // 0.
        var moves = Table<MoveGSI>((byte)2);
        Text(Row(moves, 4, null, 0.8f, (byte)MoveGroup.Head), 0, "cross");
        Text(Row(moves, 9, null, 1.1f, (byte)MoveGroup.Kick), 0, "roundhouse kick");
        var outcomes = Table<MoveOutcomeTypeGSI>((byte)2);
        Text(Row(outcomes, 3), 0, "Block");
        Text(Row(outcomes, 5), 0, "Success");
        // The round limit is 300 seconds; the record's second round is longer to test it.
        Row(new ConfigGSI(), (long)ConfigTypes.round_max_time, 300f);
    }

    private static FightStepDTO Step(short step, byte move, byte outcome, bool redAttacks)
    {
        // Red's stats come first and blue's second, and the attacker flag goes to red when
        // redAttacks is true and to blue otherwise.
        return new FightStepDTO(step, move, outcome, 6f, false, new[]
        {
            new FightStepStatsDTO(true, 1, false, 0, 90, 100f, redAttacks, false), new FightStepStatsDTO(false, 1, false, 0, 90, 94f, !redAttacks, false)
        });
    }

    // A round of a landed cross by red and a blocked kick by blue, and a round whose time is longer than a round may last.
    private static FightDTO Record()
    {
        // Red is fighter 101, blue is 501 and red wins; the first round lasts 95 s and the second
        // 320 s.
        return new FightDTO(9101, 101, 501, 4, FightResult.RedWinner, 0, new[]
        {
            new FightRoundDTO(1, 95f, new[] { Step(1, 4, 5, true), Step(2, 9, 3, false) }, 10, 9),
            new FightRoundDTO(2, 320f, new[] { Step(3, 4, 5, true) }, 10, 9)
        });
    }

    [Fact]
    public void AFightRecordIsReadIntoRoundsOfMovesByTheirAttackersWithTheFightsTime()
    {
        FightTables();
        // FightData is built from the record, and the test then adds one FightRounds per record
        // round.
        var data = new FightData(Record());
        foreach (FightRoundDTO round in Record().GetRounds())
            data.FightRounds.Add(new FightRounds(round, Record(), 101, 501));

        FightSteps kick = data.FightRounds[0].FightSteps[1];
        // The second step of round one is blue's blocked kick, so 501 attacks and 101 defends,
        // with the kick's 1.1 s duration.
        Assert.Equal(new object[] { "roundhouse kick", "Block", 1.1f, 501L, 101L }, new object[] { kick.MoveName, kick.MoveOutcome, kick.MoveDuration, kick.AttackerId, kick.DefenderId });
        Assert.Equal(101L, data.FightRounds[1].FightSteps[0].AttackerId);
        // The second round's 320 s is cut to the 300 s limit, so the lengths are 95 and 300.
        Assert.Equal(new[] { 95, 300 }, data.FightRounds.Select(r => r.FightLengthSeconds));
        // The total is 95 + 300 = 395, the cut length and not the record's 320.
        Assert.Equal(395, data.TotalFightTime);
        Assert.Equal("Points", data.WinType);
    }

    [Fact]
    public void BreakdownsCountEachFightersAttemptsAndLandedMovesByGroup()
    {
        FightTables();
        FightDTO record = Record();
        FightRoundDTO first = record.GetRounds().First();
        var red = new FighterInfo(new FighterSimpleDTO { Id = 101 });
        var blue = new FighterInfo(new FighterSimpleDTO { Id = 501 });

        // Passing a round limits the breakdown to that round; without one it covers the whole
        // fight.
        var redRound = new BreakdownScore(record, red, first);
        var blueRound = new BreakdownScore(record, blue, first);
        var redFight = new BreakdownScore(record, red);

        // Red's one head move in round one, the cross, landed with outcome 5.
        Assert.Equal(new[] { 1, 1 }, new[] { redRound.ScoreGroups[(byte)MoveGroup.Head].Attempts, redRound.ScoreGroups[(byte)MoveGroup.Head].Successes });
        // Blue's one kick was blocked with outcome 3, so it counts as an attempt without a
        // success.
        Assert.Equal(new[] { 1, 0 }, new[] { blueRound.ScoreGroups[(byte)MoveGroup.Kick].Attempts, blueRound.ScoreGroups[(byte)MoveGroup.Kick].Successes });
        Assert.Equal(0, blueRound.GetSuccessPercentage((byte)MoveGroup.Kick));
        // Over the fight, red landed the cross in both rounds, 1 + 1 = 2.
        Assert.Equal(2, redFight.ScoreGroups[(byte)MoveGroup.Head].Successes);
    }

    [Fact]
    public void TheMoveDataNamesEachServedMovesAnimationAndAnUnknownMoveIsMissing()
    {
        var moves = new GameObject("moves").AddComponent<AnimationMoveList>();

        // The lookup takes the start position, the move, the outcome and the end position.
        FightMoveData cross = moves.GetFightMoveData("standing", "cross", "Success", "standing");
        FightMoveData unknown = moves.GetFightMoveData("ground", "cross", "Miss", "standing");

        // The animation name joins the four parts in lower case with underscores.
        Assert.Equal("standing_cross_success_standing", cross.GenericAnimation);
        // Precision 3 rounds both sides to three decimals, so a float 0.8 widened to double still
        // equals 0.8.
        Assert.Equal(0.8, cross.MoveDuration, 3);
        Assert.StartsWith("Missing animation", unknown.GenericAnimation);
        // An unknown move still returns data rather than null, with a missing-animation name and
        // zero duration.
        Assert.Equal(0, unknown.MoveDuration);
    }

    #endregion
}
