/*
 * The pre-fight versus screen. It fills two FightVersus panels from ParticipantData and a record
 * string, asks the icon manager to preload face icons, and sets both portraits when
 * OnResoursesLoaded runs. Outside the tutorial, the fighters list holds the current fighter and
 * then the opponent, and the portraits read its first and second entries, so both must be present
 * by then. In the tutorial, preloading uses the tutorial recruit appearances and the portraits
 * come from the tutorial fighter data.
 */
using System.Collections.Generic;
using Assets.Common.Helpers;
using Assets.Scripts.User;
using UnityEngine;

public class FightArenaVersus : MMAScreen
{

	[SerializeField]
	UIElements.FightVersus leftFighterData = new UIElements.FightVersus();
    [SerializeField]
    UIElements.FightVersus rightFighterData = new UIElements.FightVersus();
	/// <summary>
	/// Cleared and rebuilt on each Init; entry 0 is the current fighter and entry 1 the opponent
	/// when both exist.
	/// </summary>
	protected List<KeyValuePair<long, FighterInfo>> fighters = new List<KeyValuePair<long, FighterInfo>>();
    public void Init(ParticipantData leftFighter, string leftFighterRecord, ParticipantData rightFighter, string rightFighterRecord)
    {
        PopulateLeft(leftFighter, leftFighterRecord);
        PopulateRight(rightFighter, rightFighterRecord);
        // base.Init runs after both panels are filled and before the fighters list is built and
        // preloading starts.
        base.Init();

		fighters.Clear ();

		// A null fighter or opponent is skipped, which leaves the list shorter than the two
		// entries OnResoursesLoaded indexes.
		if (NavigationBundlesHelper.GetCurrentFighter () != null) {
			fighters.Add (new KeyValuePair<long, FighterInfo> (NavigationBundlesHelper.GetCurrentFighter ().ID, NavigationBundlesHelper.GetCurrentFighter ()));
		}
		
		if (NavigationBundlesHelper.GetCurrentOpponent () != null) {
			fighters.Add (new KeyValuePair<long, FighterInfo> (NavigationBundlesHelper.GetCurrentOpponent ().ID, NavigationBundlesHelper.GetCurrentOpponent ()));
		}

		if (Singleton<TutorialManager>.Instance.isTutorial)
		{
			Singleton<IconManager>.Instance.PreloadFightersFromBytes(Singleton<TutorialManager>.Instance.TutorialData.RecruitAppearances, this, false);
		}
		else
		{
			Singleton<IconManager>.Instance.PreloadFightersFromList(fighters, this, false);
		}
    }

    public override void OnResoursesLoaded()
    {
        base.OnResoursesLoaded();
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            leftFighterData.Portrait.mainTexture =
                Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace,
                    Singleton<TutorialManager>.Instance.PlayerFighterJsonData.FighterInfo.ID);
            rightFighterData.Portrait.mainTexture =
                Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace,
                    Singleton<TutorialManager>.Instance.OpponentFighterJsonData.FighterInfo.ID);
        }
        else
        {
            // Index 0 goes to the left portrait and index 1 to the right, in the order Init added
            // them.
            leftFighterData.Portrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, fighters[0].Value.ID);
            rightFighterData.Portrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, fighters[1].Value.ID);
        }
    }

    protected void PopulateLeft(ParticipantData fighter, string oldRecord)
    {
        FillData(fighter, leftFighterData, oldRecord);        
    }

    protected void PopulateRight(ParticipantData fighter, string oldRecord)
    {
        FillData(fighter, rightFighterData, oldRecord);
    }

    void FillData(ParticipantData fighter, UIElements.FightVersus data, string oldRecord)
    {
        // The name is upper-cased, with first and last names joined by one space.
        data.FighterName.text = fighter.FirstName.ToUpper() + " " + fighter.LastName.ToUpper();
        data.FighterRecords.text = oldRecord;
        data.FighterSkillpoints.text = fighter.Skillpoints.ToString();
        data.FighterAge.text = fighter.Age.ToString();
        // Weight and height are cast to byte before the helper formats them.
        data.FighterWeight.text = Singleton<FighterHelper>.Instance.GetWeightString((byte)fighter.Weight);
        data.FighterHeight.text = Singleton<FighterHelper>.Instance.GetHeightString((byte)fighter.Height);
        data.FighterKoTko.text = fighter.KoTko.ToString();
        data.FighterSubmission.text = fighter.Submission.ToString();
        data.FighterDecision.text = fighter.Decision.ToString();
    }
}
