/*
 * Shows the quick-fight difficulty choices and sends a pick on to the next screen. Init splits the
 * QuickFightGSI grid rows by key. Key 1 goes to a separate top grid and every other key goes to
 * the main grid, and outside the tutorial coroutines fill both grids. SelectDifficulty opens
 * fighter select in difficulty mode for ids above 1, or friend selection for id 1.
 * ActivateTutorial arms one Difficulty child chosen by tutorial data and hides the profile
 * widgets.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.User;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using Common.Operations.RequestAndResponse.Interfaces;
using I2.Loc;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;
using FailCallback = Obravel.Operations.CustomOperations.FailCallback;
using IResponse = Obravel.Operations.CustomOperations.IResponse;

public class FightDifficulty : MMAScreen
{
#pragma warning disable 0649
	[SerializeField] private UILabel nameLabel;
	[SerializeField] private UILabel pointsValue;
	[SerializeField] private UILabel skillpointsTitle;
	[SerializeField] private SkillsProgressBar barPrefab;
	[SerializeField] private GameObject barAnchor;
	[SerializeField] private UIGrid difficultyGrid;
	[SerializeField] private GameObject difficultyItem;
	[SerializeField] private UIGrid topDifficultyGrid;
	[SerializeField] private UITexture portrait;
#pragma warning restore 0649
	private Difficulty difficulty;
	private SkillsProgressBar theBar;
	private int GymID;
	private int FighterID;
	private List<FighterInfo > Fighters;
	private List<int> FighterIDs;
	private Dictionary<byte, QuickFightGRSI> difficulties;
	private Dictionary<byte, QuickFightGRSI> topGridDifficulties;

	public override void Init()
	{
		OnResoursesLoaded();
		Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
		topGridDifficulties = new Dictionary<byte, QuickFightGRSI>();
		difficulties = new Dictionary<byte, QuickFightGRSI>();
		// Key 1 is the same id that SelectDifficulty sends down the friends path, so its row gets
		// its own top grid; for example, keys 1, 2 and 3 give a top grid of {1} and a main grid of
		// {2, 3}.
		foreach (var record in Storage.GetGrid<QuickFightGSI>().Values)
		{
			if (record.Key == 1)
				topGridDifficulties[record.Key] = record.Value;
			else
				difficulties[record.Key] = record.Value;
		}
		// During the tutorial this method leaves both grids unpopulated.
		if(!Singleton<TutorialManager>.Instance.isTutorial)
		{
			// Both coroutines run on this screen and give SelectDifficulty to each item as its
			// click callback.
			StartCoroutine(ScreenElementsManager.PopulateDifficultyItems(this,difficultyGrid, difficultyItem, difficulties,SelectDifficulty,Singleton<GymManager>.Instance.Gym.HighestGymTier, false));
			StartCoroutine(ScreenElementsManager.PopulateDifficultyItems(this, topDifficultyGrid, difficultyItem, topGridDifficulties, SelectDifficulty, 10, true));
		}
		base.Init();
		RefreshScreen();
	}
	
	/// <summary>
	/// Id 1 is the friendly-fight entry. Any higher id opens FighterSelectQuick and stores the
	/// difficulty there before the player picks a fighter.
	/// </summary>
	public void SelectDifficulty(Difficulty difficulty)
	{
		if (difficulty.difficultyId > 1)
		{
			var bundle = mmaManager.OpenNewBundleScreen(MMAScreen_Type.Fight_Quick_FighterSelect) as FighterSelectQuick;
			bundle.InitDifficultyMode(difficulty);
		}
		else
		{
			mmaManager.OpenNewBundleScreen(MMAScreen_Type.Fight_Quick_FriendsSelect);
		}

	}

	public override void RefreshScreen()
	{
		base.RefreshScreen();
		NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.difficultySelect);
	}
	public void ActivateTutorial(Action<Difficulty> selectDifficulty,Texture rt)
	{
		// The tutorial's DifficultySelect value is used as an index into this screen's Difficulty
		// children, so it must be less than their count.
		GetComponentsInChildren<Difficulty>()[Singleton<TutorialManager>.Instance.TutorialData.DifficultySelect].ActivateTutorialPart(selectDifficulty);
		pointsValue.gameObject.SetActive(false);
		if(skillpointsTitle != null)
			skillpointsTitle.gameObject.SetActive(false);
		nameLabel.gameObject.SetActive(false);
		portrait.gameObject.SetActive(false);
		// The bar is found among the children and hidden only if one exists.
		theBar = transform.GetComponentInChildren<SkillsProgressBar>();
		if(theBar != null)
			theBar.gameObject.SetActive(false);
	}
}
