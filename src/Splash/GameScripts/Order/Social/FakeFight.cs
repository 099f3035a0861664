/*
 * Plays a scripted fight in place of a live one. On Start it picks one of four response files at
 * random from streaming assets and loads its text. It then opens the versus screen, waits two
 * seconds, opens the fight screen and starts the rounds through members inherited from Fight.
 * FakeFightMove and FakeMoveStats hold per-move data with a stats entry for each corner, and
 * AddFightMove and RemoveLastFightMove edit that list.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Common.Enums;
using UnityEngine;

[System.Serializable]
public class FakeMoveStats
{
	public bool IsRed;

	public byte SituationId;

	public bool Submission;

	public byte SubmissionLevel;

	public int Energy;

	public int Health;

	public bool Initiative;

	public bool InDaze;

	public int Damage;
}
[System.Serializable]
public class FakeFightMove
{
	public Move moveStateEnum;

	public Outcome outcomeStateEnum;

	public Situation endStateEnum;

	public int Agressor;

	public int Damage;

	public List<FakeMoveStats> moveStats;
}
public class FakeFight : Fight
{
	public List<FakeFightMove> FightMoves = new List<FakeFightMove>();

	private string fakeData;

	public FightResultTypesEnum WinType = FightResultTypesEnum.KO;

	public void AddFightMove()
	{
		// Each new move starts with two stats entries, the red corner first and then the other
		// corner.
		FakeFightMove item = new FakeFightMove
		{
			moveStats = new List<FakeMoveStats>
			{
				new FakeMoveStats
				{
					IsRed = true
				},
				new FakeMoveStats
				{
					IsRed = false
				}
			}
		};
		FightMoves.Add(item);
	}

	public void RemoveLastFightMove()
	{
		// The guard keeps RemoveAt from throwing when the list is empty.
		if (FightMoves.Count != 0)
		{
			FightMoves.RemoveAt(FightMoves.Count - 1);
		}
	}

	private void Start()
	{
		StartCoroutine(PrepareFight());
	}

	public IEnumerator PrepareFight()
	{
		// The integer Random.Range excludes its upper bound, so the suffix is 0 to 3.
		string patchNew = $"FakeFightResponse{Random.Range(0, 4)}.txt";
		yield return StartCoroutine(ReadFakeData(patchNew));
		// If no file was found, fakeData stays null and no screens are opened.
		if (!(fakeData == null))
		{
			if (fightController == null)
			{
				// The controller is found lazily by scene object name, so this call throws if that
				// object is absent.
				fightController = GameObject.Find("Fight Animation Controller").GetComponent<FightAnimationController>();
			}
			FightArenaVersus fightArenaVersus = (FightArenaVersus)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Arena_Versus);
			fightArenaVersus.Init(leftFighterData, null, rightFighterData, opponentOldRecord);
			yield return new WaitForSeconds(2f);
			fightScreen = (FightArenaFight)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Arena_Fight);
			fightScreen.Init(leftFighterData, rightFighterData, null, null);
			fightController.Initialize(PlayerFighter, OpponentFighter);
			fightController.SetupRounds(fightData, clientFighterID);
			StartCoroutine(PlayRound());
		}
	}

	private IEnumerator ReadFakeData(string filename)
	{
		string path = Path.Combine(Application.streamingAssetsPath, filename);
		// When streamingAssetsPath is a URL rather than a file path, the text must be fetched with
		// WWW, because File APIs cannot read it.
		if (path.Contains("://"))
		{
			WWW text = new WWW(path);
			yield return text;
			fakeData = text.text;
		}
		else if (File.Exists(path))
		{
			fakeData = File.ReadAllText(path);
		}
	}
}
