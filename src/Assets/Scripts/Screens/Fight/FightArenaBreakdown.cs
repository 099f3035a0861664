/*
 * The breakdown screen shown after a round or a match. It sets the button and title text from
 * isRound, fills the grid with one BreakdownStatItem per move group through a coroutine that adds
 * a row every 0.2 s, sets the round and time labels, loads both fighters' face icons and stores
 * the button callback. It has two entry points: live BreakdownScore data with icons from the
 * current fighter and opponent, or tutorial data with icons from the tutorial manager's fighter
 * data. ButtonClicked calls whatever ButtonAction is stored, and SetBackToMenuAction can replace
 * it later.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class FightArenaBreakdown : MMAScreen
{
	
	[SerializeField]
	GameObject round;
    [SerializeField]
    UILabel roundTimeLabel;
    [SerializeField]
    UILabel roundLabel;
    [SerializeField]
    protected UITexture playerIcon;
	[SerializeField]
	protected UITexture opponentIcon;
	[SerializeField]
	protected BreakdownStatItem statPrefab;
	[SerializeField]
	protected UIGrid roundGrid;
	[SerializeField]
	UILabel buttonLabel;
	[SerializeField]
	UILabel titleLabel;

	ButtonAction buttonClicked;

	/// <summary>
	/// Nothing happens on click until a callback has been stored by InitWithValues or
	/// SetBackToMenuAction.
	/// </summary>
	public void ButtonClicked()
	{
		if (buttonClicked != null) 
		{
			buttonClicked ();
		}
	}

	public void SetBackToMenuAction(ButtonAction _ba)
	{
		buttonClicked = _ba;
	}

	public void InitWithValues(BreakdownScore leftFightRounds, BreakdownScore rightFightRounds, string roundText, string timeText, bool isRound, ButtonAction _ba)
	{
		// isRound false gives the menu label and the match-breakdown title; true gives the Ready
		// label and the round-breakdown title.
		buttonLabel.text = isRound == false ? ScriptLocalization.Screens_Common.menu : ScriptLocalization.Game_Common.ready;
		titleLabel.text = isRound == false ? ScriptLocalization.Screens_Titles.matchBreakdown : ScriptLocalization.Screens_Titles.roundBreakdown;
		// Rows are added over time, so the grid keeps filling after this method returns.
		StartCoroutine(PopulateRound(leftFightRounds, rightFightRounds));
		SetRoundText(roundText);
		SetTime(timeText);
		playerIcon.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, NavigationBundlesHelper.GetCurrentFighter().ID );
		opponentIcon.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, NavigationBundlesHelper.GetCurrentOpponent().ID);
		buttonClicked = _ba;
		// In the tutorial, the object named ReadyButton gets a highlight; this screen does not
		// keep the returned highlight.
		if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            ScreenElementsHelper.GetWidgetHighlight(GameObject.Find("ReadyButton").GetComponent<UIWidget>());
        }
    }

	public void InitWithValues(TutorialJSONDTO.TutorialBreakdownData tutorialData, string roundText, string timeText, bool isRound, ButtonAction _ba)
	{
		buttonLabel.text = isRound == false ? ScriptLocalization.Screens_Common.menu : ScriptLocalization.Game_Common.ready;
		titleLabel.text = isRound == false ? ScriptLocalization.Screens_Titles.matchBreakdown : ScriptLocalization.Screens_Titles.roundBreakdown;
		StartCoroutine(PopulateRound(tutorialData.LeftFighterData, tutorialData.RightFighterData));
		SetRoundText(roundText);
		SetTime(timeText);
		playerIcon.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, Singleton<TutorialManager>.Instance.PlayerFighterJsonData.FighterInfo.ID);
		opponentIcon.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, Singleton<TutorialManager>.Instance.OpponentFighterJsonData.FighterInfo.ID);
		buttonClicked = _ba;
		if (Singleton<TutorialManager>.Instance.isTutorial)
		{
			ScreenElementsHelper.GetWidgetHighlight(GameObject.Find("ReadyButton").GetComponent<UIWidget>());
		}
	}

	/// <summary>
	/// Tutorial version: each left entry is paired with the right entry that has the same
	/// MoveGroupID. A left entry with no match still adds a row but skips Init, and right entries
	/// with no left match get no row.
	/// </summary>
	private IEnumerator PopulateRound(List<FighterStatisticsMoveEntryJson> leftFightRounds, List<FighterStatisticsMoveEntryJson> rightFightRounds)
	{
		foreach (FighterStatisticsMoveEntryJson entry in leftFightRounds)
		{
			BreakdownStatItem bsi = NGUITools.AddChild (roundGrid.gameObject, statPrefab.gameObject).GetComponent<BreakdownStatItem>();
			FighterStatisticsMoveEntryJson rightEntry = rightFightRounds.Find (e => e.MoveGroupID == entry.MoveGroupID);
			if (rightEntry != null)
			{
				bsi.Init (entry.MoveGroupID, entry.TotalAttempts, entry.Successes, rightEntry.TotalAttempts, rightEntry.Successes);
			}
			// Set after each row is added so the grid is active while the new child is in place.
			roundGrid.enabled = true;
			yield return new WaitForSeconds (.2f);
		}
	}

    private IEnumerator PopulateRound(BreakdownScore leftFightRounds, BreakdownScore rightFightRounds)
    {
        // Only ids in ShowGroupIds get rows, in that order, and each id is read from both sides'
        // ScoreGroups, so the right side must contain every id listed on the left.
        foreach (byte id in leftFightRounds.ShowGroupIds)
        {
            BreakdownStatItem bsi = NGUITools.AddChild(roundGrid.gameObject, statPrefab.gameObject).GetComponent<BreakdownStatItem>();
            bsi.Init(id,
                leftFightRounds.ScoreGroups[id].Attempts, leftFightRounds.ScoreGroups[id].Successes,
                rightFightRounds.ScoreGroups[id].Attempts, rightFightRounds.ScoreGroups[id].Successes);
            roundGrid.enabled = true;
            yield return new WaitForSeconds(.2f);
        }
    }

    private void SetTime(string timeString)
    {
        roundTimeLabel.text = timeString;
    }
	private void SetRoundText (string s)
	{
		roundLabel.text = s;
	}
}
