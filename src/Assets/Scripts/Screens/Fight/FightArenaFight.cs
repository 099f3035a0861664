/*
 * The live fight screen. It creates two Participant modules from one prefab under the left and
 * right anchors, links each to the other, and turns their damage and submission events into
 * AudioManager sounds. Outside the tutorial, Init builds the modules at once. TutorialInit instead
 * preloads the tutorial fighter appearances, and the modules are built when OnResoursesLoaded
 * runs. The round clock counts down once per second through InvokeRepeating, and InitClock,
 * StartClock, StopClock and UpdateClock share roundTimer, roundSeconds and isClockStoped.
 */
using I2.Loc;
using UnityEngine;

public class FightArenaFight : MMAScreen
{
	[SerializeField]
	UILabel roundLabel;
	[SerializeField]
	UILabel timeLabel;
	[SerializeField]
	Participant modulePrefab;
	[SerializeField]
	GameObject leftAnchor;
	[SerializeField]
	GameObject rightAnchor;
	[SerializeField]
	TweenPosition clockTween;

	float roundTimer = 0;
	int roundSeconds = 0;

	public bool isClockStoped { get; private set; }

	public Participant leftFighter;
	public Participant rightFighter;


	public void Init(ParticipantData leftFighterData, ParticipantData rightFighterData, GameObject playerPhysical = null, GameObject opponentPhysical = null)
	{
		leftFighter = NGUITools.AddChild(leftAnchor, modulePrefab.gameObject).GetComponent<Participant>();
		rightFighter = NGUITools.AddChild(rightAnchor, modulePrefab.gameObject).GetComponent<Participant>();

		// Each module gets the other as its opponent, so both are created before either Init call.
		leftFighter.Init(true, rightFighter, leftFighterData, playerPhysical);
		rightFighter.Init(false, leftFighter, rightFighterData, opponentPhysical);
		leftFighter.onDamage += OnDamage;
		rightFighter.onDamage += OnDamage;
		leftFighter.onSubmission += OnSubmission;
		rightFighter.onSubmission += OnSubmission;
	}

	public void TutorialInit()
	{
		Singleton<IconManager>.Instance.PreloadFightersFromBytes(Singleton<TutorialManager>.Instance.TutorialData.RecruitAppearances, this, false);
	}

	public override void OnResoursesLoaded ()
	{
		base.OnResoursesLoaded ();
		TutorialFinalInit();
	}

	void TutorialFinalInit()
	{
		leftFighter = NGUITools.AddChild(leftAnchor, modulePrefab.gameObject).GetComponent<Participant>();
		rightFighter = NGUITools.AddChild(rightAnchor, modulePrefab.gameObject).GetComponent<Participant>();

		// Both tutorial modules start with the same 100 and 100 values and take their names from
		// the tutorial fighter data.
		leftFighter.TutorialInit(true, 100, 100, Singleton<TutorialManager>.Instance.PlayerFighterJsonData.FighterInfo.FullName);
		rightFighter.TutorialInit(false, 100, 100, Singleton<TutorialManager>.Instance.OpponentFighterJsonData.FighterInfo.FullName);
		leftFighter.onDamage += OnDamage;
		rightFighter.onDamage += OnDamage;
		leftFighter.onSubmission += OnSubmission;
		rightFighter.onSubmission += OnSubmission;
	}



	public void OnDamage(float damage)
	{
		OnAttempt();
		Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.STRIKE);
	}

	/// <summary>
	/// A critical hit plays the grunt, then the critical sound, then the crowd enjoyment sound.
	/// </summary>
	public void OnCritical()
	{
		OnAttempt();
		Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.CRITICAL);
	
		OnEntertainingEvent();
	}

	/// <summary>
	/// isDefeated picks the SUBMISSION sound; otherwise the SUBTICK sound plays.
	/// </summary>
	public void OnSubmission(bool isDefeated)
	{
		if (isDefeated)
		{
			Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.SUBMISSION);
		}
		else
		{
			Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.SUBTICK);
		}
	}





	void OnEntertainingEvent()
	{
		Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.ENJOY);
	}

	void OnDisappointingEvent()
	{
		Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.DISAPPOINTMENT);
	}

	void OnAttempt()
	{
		Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.GRUNT);
	}

	public void OnEscape()
	{
		Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.ESCAPE);
		// An escape plays the escape sound and then the disappointment sound.
		OnDisappointingEvent();
	}

	public void SetInitialText(int roundNum)
	{
		// roundNum counts from zero, so round 0 shows as 1 of 3; the total is fixed at 3.
		roundLabel.text = string.Format (ScriptLocalization.Game_Fight.round, roundNum + 1, 3);
	}

	public void ClockTween()
	{
		if (clockTween != null)
		{
			clockTween.PlayForward();
		}
	}

	public void InitClock(float roundTotalTime)
	{
		// Adding 0.5 before the int cast rounds positive times to the nearest second, e.g. 299.6
		// becomes 300 and 299.4 becomes 299.
		roundTimer = (int)(roundTotalTime + 0.5f);
		timeLabel.text = FighterParser.IntToMMSS((int)roundTimer);
		isClockStoped = false;
	}

	public void StopClock()
	{
		isClockStoped = true;
		// CancelInvoke with no arguments stops every pending Invoke on this behaviour, including
		// the repeating UpdateClock.
		CancelInvoke();
	}

	public void StartClock(int roundSeconds)
	{
		// Cancelling first keeps a second StartClock call from leaving two UpdateClock repeats
		// running, which would tick twice a second.
		CancelInvoke();
		this.roundSeconds = roundSeconds;
		ClockTween();
		// Runs UpdateClock by name after 1 s, then every 1 s.
		InvokeRepeating("UpdateClock", 1, 1);
		isClockStoped = false;
	}

	void UpdateClock()
	{
		// Both sides differ only by roundSeconds, so this is true whenever roundSeconds is
		// positive, and Max keeps the timer at 0 or above; with roundSeconds 0 the timer stays put
		// and only the label is rewritten.
		if (roundTimer > roundTimer - roundSeconds)
		{
			roundTimer = Mathf.Max(0, roundTimer - 1);
		}

		timeLabel.text = FighterParser.IntToMMSS((int)roundTimer);
	}
}
