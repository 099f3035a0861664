/*
 * Shows one league match at a time from six parallel arrays indexed by fightIndex: both fighters,
 * their records, the league name and the time until the match. Init stores the arrays and displays
 * the entry at the current index. SwitchFight changes the index and redisplays, and
 * ViewFighterProfile opens the right fighter's profile for that index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeagueVersus : FightArenaVersus
{
    [SerializeField]
    private UILabel leagueName;

    [SerializeField]
    private UILabel timeLeft;

    [SerializeField]
    private ButtonToggle fightSwitch;

    #region VARIABLES

    /// <summary>
    /// Shared index into all six arrays; it starts at 0 and must stay within every array.
    /// </summary>
    int fightIndex;

    ParticipantData[] leftFighterArray;
    ParticipantData[] rightFighterArray;
    string[] leftFighterRecordArray;
    string[] rightFighterRecordArray;
    String[] leagueNameArray;
    DateTime[] matchTimeArray;

    #endregion VARIABLES

    /// <summary>
    /// The arrays are kept as passed, and the entry at fightIndex is shown right away.
    /// </summary>
    public void Init(ParticipantData[] leftFighter, string[] leftFighterRecord, ParticipantData[] rightFighter, string[] rightFighterRecord, string[] _leagueName, DateTime[] _matchTime)
    {
        leftFighterArray = leftFighter;
        rightFighterArray = rightFighter;
        leftFighterRecordArray = leftFighterRecord;
        rightFighterRecordArray = rightFighterRecord;
        leagueNameArray = _leagueName;
        matchTimeArray = _matchTime;
        Init();
        DisplayCurrentFight(leftFighterArray[fightIndex], leftFighterRecordArray[fightIndex], rightFighterArray[fightIndex], rightFighterRecordArray[fightIndex], leagueNameArray[fightIndex], matchTimeArray[fightIndex]);
    }

    public void DisplayCurrentFight(ParticipantData leftFighter, string leftFighterRecord, ParticipantData rightFighter, string rightFighterRecord, string _leagueName, DateTime _matchTime)
    {
        PopulateLeft(leftFighter, leftFighterRecord);
        PopulateRight(rightFighter, rightFighterRecord);

        // Runs the parameterless Init again before the fighter list is refilled.
        Init();

        // The list is refilled from the navigation helper's current fighter and opponent, skipping
        // nulls, and then drives the icon preload.
        fighters.Clear();
        if (NavigationBundlesHelper.GetCurrentFighter() != null) { fighters.Add(new KeyValuePair<long, Assets.Scripts.User.FighterInfo>(NavigationBundlesHelper.GetCurrentFighter().ID, NavigationBundlesHelper.GetCurrentFighter())); }
        if (NavigationBundlesHelper.GetCurrentOpponent() != null) { fighters.Add(new KeyValuePair<long, Assets.Scripts.User.FighterInfo>(NavigationBundlesHelper.GetCurrentOpponent().ID, NavigationBundlesHelper.GetCurrentOpponent())); }

        leagueName.text = _leagueName;
        // Whole seconds from UTC now until the match, truncated; the value is negative once the
        // match time has passed. For example, 90.5 seconds ahead gives 90.
        int totalSecs = (int)(_matchTime - DateTime.UtcNow).TotalSeconds;

        timeLeft.text = Util.IntToTimeString(totalSecs);

        IconManager.Instance.PreloadFightersFromList(fighters, this, false);
    }


    #region INPUT


    private void SwitchFight(int _index)
    {
        // The index must be valid for all six arrays before the redisplay reads them.
        fightIndex = _index;
        DisplayCurrentFight(leftFighterArray[fightIndex], leftFighterRecordArray[fightIndex], rightFighterArray[fightIndex], rightFighterRecordArray[fightIndex], leagueNameArray[fightIndex], matchTimeArray[fightIndex]);
    }

    public void ViewFighterProfile()
    {
        FighterProfile profile = (FighterProfile)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fighter_Profile, true, true, false);
        // Opens the profile of the right-side fighter at the current index.
        profile.Init(rightFighterArray[fightIndex].FighterInfo.ID);
    }

    #endregion INPUT
}
