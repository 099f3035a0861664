/*
 * Builds a fighter's skill screen as rows in two NGUI grids: base rows in SkillsDataGrid and every
 * other skill in FighterSkillsDataGrid. The live path runs Init or OnEnable, then FillSkills,
 * which may first load extra fighter data through the gym manager, then AfterDTO and
 * UpdateFighterInformation. The tutorial path runs TutorialPart and FillTutorialData from JSON
 * data instead. The isExecuted flag stops OnEnable from building the rows a second time. While
 * enabled, the screen listens to the gym's skill-change event, and UpdateSkill refreshes the
 * matching row in place.
 */
using Assets.Common.Helpers;
using Assets.Scripts.User;
using Common.Enums;
using Common.Helpers;
using Common.Operations.DataTransferObjects;
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FighterSkills : SwipingMMAScreen
{
	/// <summary>
	/// Null until Init runs, so OnEnable and FillSkills check it before use.
	/// </summary>
	private FighterInfo fighter;
	[SerializeField]
	private UIElements.FighterSkills skillsData = new UIElements.FighterSkills();
	[SerializeField]
	private UIElements.Skills fighterSkillsData = new UIElements.Skills();
	[SerializeField]
	private SkillsListItem skillsItemPrefab;
	[SerializeField]
	private UIGrid SkillsDataGrid;
	[SerializeField]
	private UIGrid FighterSkillsDataGrid;
	[SerializeField]
	private GameObject trainButton;
	[SerializeField]
	private UITexture portrait;
	[SerializeField]
	private GameObject noSkillsLabel;
	[SerializeField]
	private GameObject levelBarPrefab;
	[SerializeField]
	private GameObject levelBarAnchor;
	[SerializeField]
	private UILabel totalSkillpointsLabel;
	[SerializeField]
	private SkillsProgressBar pointsBar;
	private LevelBar levelBarInstance;
	private string titleText = string.Empty;
	/// <summary>
	/// Holds only the rows in FighterSkillsDataGrid; the base rows are kept in skillsData.
	/// </summary>
	private List<SkillsListItem> skillListItems = new List<SkillsListItem>();
	private bool isExecuted;
	/// <summary>
	/// One-shot callback from TutorialPart; RefreshScreen runs it once and then clears it.
	/// </summary>
	private Action onActivateTheScreen;

	public FighterSkills()
	{
	}

	public void Init(FighterInfo fighter, bool trainBtn = true)
	{
		this.fighter = fighter;
		this.FillSkills();
		this.trainButton.SetActive(trainBtn);
        IconManager iconManager = Singleton<IconManager>.Instance;
        Dictionary<long, FighterInfo> root = new Dictionary<long, FighterInfo>();
		root.Add(fighter.ID, fighter);
        // The fighter is wrapped in a one-entry dictionary keyed by ID because the preload call
        // takes a map; this screen is passed to it as well.
        iconManager.PreloadFightersFromList(root, this, true);
	}

	public override void OnResoursesLoaded()
	{
		base.OnResoursesLoaded();
		// Uses fighter, so Init must have set it before this runs.
		this.portrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterStand, this.fighter.ID);
		this.titleText = this.fighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname();
	}

	private void SkillsChanged(FighterSkillFullDTO dto)
	{
		// The gym event fires for any fighter, so updates for other fighters are ignored.
		if (dto.FighterId != this.fighter.ID)
		{
			return;
		}
		this.UpdateSkill(dto.SkillId, dto.SkillPoints);
	}

	private void UpdateSkill(byte id, int amount)
	{
		// Looks in the non-base rows first, then tries the agility, strength and condition slots
		// in turn. An id with no row changes nothing but the health row.
		SkillsListItem skillsListItem = this.skillListItems.Find((SkillsListItem o) => o.skillId == id);
		if (skillsListItem == null && this.skillsData.agilityItem.skillId == id)
		{
			skillsListItem = this.skillsData.agilityItem;
		}
		if (skillsListItem == null && this.skillsData.strengthItem.skillId == id)
		{
			skillsListItem = this.skillsData.strengthItem;
		}
		if (skillsListItem == null && this.skillsData.conditionItem.skillId == id)
		{
			skillsListItem = this.skillsData.conditionItem;
		}
		if (skillsListItem != null)
		{
			skillsListItem.UpdateSkill(amount, Util.GetSkillBarFillValue(this.fighter.Level, amount));
		}
		// Health is refreshed on every call, with a fill of 0, whether or not a row matched.
		this.skillsData.healthItem.UpdateSkill(this.fighter.fighterSimpleDTO.MaxHealth, 0f);
	}

	public void TrainPressed()
	{
		// Does nothing during the tutorial. Otherwise an available fighter goes straight to
		// training. A training or resting fighter gets a cost popup instead, and both popups
		// confirm through ConfirmEarlyRecover. In any other state the press does nothing.
		if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            return;
        }
        if (fighter.IsAvailable())
        {
            TrainFighter();
        }
        else if (fighter.IsTraining)
        {
            Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_occupiedTraining,
                ConfirmEarlyRecover, null,
                TrainingCollectingFunctions.CalculateFighterInterruptCost(fighter.ID));
        }
        else if (fighter.IsResting)
        {
            Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_recoverConfirm,
                ConfirmEarlyRecover, null,
                Common.Helpers.RestingHelper.CompleteFee()[0]);
        }
    }

    private void ConfirmEarlyRecover()
	{
		TrainingCollectingFunctions.EarlyRecoverFighter(fighter, null);
	}

	private SkillsListItem GetNewListItem(UIGrid parentGrid)
	{
		// AddChild creates the prefab as a child of the grid, so Reposition on that grid lays it
		// out.
		SkillsListItem component = NGUITools.AddChild(parentGrid.gameObject, this.skillsItemPrefab.gameObject).GetComponent<SkillsListItem>();
		return component;
	}

	private void OnEnable()
	{
		if (this.fighter != null)
		{
			this.portrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterStand, this.fighter.ID);
		}
		if (!this.isExecuted)
		{
			this.FillSkills();
		}
		if (Singleton<GymManager>.Instance.Gym != null)
		{
            // Removing before adding keeps a single subscription when the object is enabled more
            // than once.
            Singleton<GymManager>.Instance.Gym.OnChangedSkills -= SkillsChanged;
            Singleton<GymManager>.Instance.Gym.OnChangedSkills += SkillsChanged;
		}
	}

	protected override void OnDestroy()
	{
		if (Singleton<GymManager>.Instance.Gym != null)
		{
			Singleton<GymManager>.Instance.Gym.OnChangedSkills -= SkillsChanged;
		}
		base.OnDestroy();
	}

	private bool AnyBaseSkills()
	{
        Dictionary<byte, StatisticsValues> skillsAndStatistics = FighterHelper.GetSkillsAndStatistics(fighter.Skills);
        StatisticsValues statisticsValues = null;
        // True when any of skill ids 4, 6 or 5 is present with more than zero points; a missing id
        // counts as zero.
        bool skillsAvailable = (skillsAndStatistics.TryGetValue((byte)4, out statisticsValues)
            && statisticsValues.Points > 0) || (skillsAndStatistics.TryGetValue((byte)6, out statisticsValues)
            && statisticsValues.Points > 0) || (skillsAndStatistics.TryGetValue((byte)5, out statisticsValues)
            && statisticsValues.Points > 0);
        return skillsAvailable;
	}

	private void FillSkills()
	{
		if (this.fighter != null)
		{
			this.totalSkillpointsLabel.text = this.fighter.fighterSimpleDTO.Skills.ToString();
            this.pointsBar.value = this.fighter.fighterSimpleDTO.Skills / ConfigHelper.Get(ConfigTypes.maximum_total_skills);
			// Extra data is fetched when it is missing or the skill list is empty. AfterDTO then
			// runs as the success callback, and a failure shows an error popup.
			if (this.fighter.fighterAdditionalDTO == null || this.fighter.Skills.Count == 0)
			{
				Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(this.fighter, new Action(this.AfterDTO), delegate(short errorCode)
				{
					OperationErrorHandler.MessagePopupWithScreenBack(errorCode, null);
				});
				return;
			}
			this.AfterDTO();
		}
	}

	private void AfterDTO()
	{
		// If the total is zero and no base skill has points, only the empty label is shown.
		// isExecuted stays false, so OnEnable will try FillSkills again.
		if (this.fighter.fighterSimpleDTO.Skills == 0 && !this.AnyBaseSkills())
		{
			this.noSkillsLabel.SetActive(true);
			return;
		}
		this.UpdateFighterInformation(this.fighter);
	}

	private void UpdateFighterInformation(FighterInfo fighterInfo)
	{
		this.isExecuted = true;
		// Each base row is added to the grid even when its id is missing from the dictionary; Init
		// runs only for ids that are present.
		this.skillsData.conditionItem = this.GetNewListItem(this.SkillsDataGrid);
        Dictionary<byte, StatisticsValues> dictionary = FighterHelper.GetSkillsAndStatistics(fighterInfo.Skills);
        if (dictionary.ContainsKey((byte)5))
        {
            this.skillsData.conditionItem.Init((byte)5, dictionary[(byte)5].Points, Singleton<FighterHelper>.Instance.GetBarValue(dictionary[(byte)5].Points), true);
        }
		this.skillsData.agilityItem = this.GetNewListItem(this.SkillsDataGrid);
        if (dictionary.ContainsKey((byte)4))
        {
            this.skillsData.agilityItem.Init((byte)4, dictionary[(byte)4].Points, Singleton<FighterHelper>.Instance.GetBarValue(dictionary[(byte)4].Points), true);
        }
		this.skillsData.agilityItem.SetBG(true);
		this.skillsData.strengthItem = this.GetNewListItem(this.SkillsDataGrid);
        if (dictionary.ContainsKey((byte)6))
        {
            this.skillsData.strengthItem.Init((byte)6, dictionary[(byte)6].Points, Singleton<FighterHelper>.Instance.GetBarValue(dictionary[(byte)6].Points), true);
        }
		this.skillsData.healthItem = this.GetNewListItem(this.SkillsDataGrid);
		this.skillsData.healthItem.Init(ScriptLocalization.Game_Skills.health, fighterInfo.fighterSimpleDTO.MaxHealth);
		this.skillsData.healthItem.SetBG(true);
		bool flag = false;
		foreach (KeyValuePair<byte, StatisticsValues> current in dictionary)
		{
			// Keys of 100 or more and base-type entries are left out of the lower list.
			if (current.Key < 100 && !current.Value.isBaseType)
			{
				SkillsListItem skillsListItem = this.GetNewListItem(this.FighterSkillsDataGrid);
				skillsListItem.Init(current.Key, current.Value.Points, Util.GetSkillBarFillValue(this.fighter.Level, current.Value.Points), false);
				this.skillListItems.Add(skillsListItem);
			}
		}
		// The grid sort and the list sort below use the same SkillListPlace order. As a result,
		// the alternating backgrounds follow the on-screen order: with three rows, the flags go
		// false, true, false.
		this.FighterSkillsDataGrid.onCustomSort = ((Transform a, Transform b) => FighterSkills.SkillListPlace(a.GetComponent<SkillsListItem>().skillId).CompareTo(FighterSkills.SkillListPlace(b.GetComponent<SkillsListItem>().skillId)));
		this.SkillsDataGrid.Reposition();
		this.FighterSkillsDataGrid.Reposition();
		this.skillListItems.Sort((SkillsListItem a, SkillsListItem b) => FighterSkills.SkillListPlace(a.skillId).CompareTo(FighterSkills.SkillListPlace(b.skillId)));
		foreach (SkillsListItem current2 in this.skillListItems)
		{
			current2.SetBG(flag);
			flag = !flag;
		}
	}

	private int SkillSorting(Transform a, Transform b)
	{
		return FighterSkills.SkillListPlace(a.GetComponent<SkillsListItem>().skillId).CompareTo(FighterSkills.SkillListPlace(b.GetComponent<SkillsListItem>().skillId));
	}

	/// <summary>
	/// Negative when a comes before b in the fixed display order.
	/// </summary>
	public static int SkillSorting(byte a, byte b)
	{
		return FighterSkills.SkillListPlace(a).CompareTo(FighterSkills.SkillListPlace(b));
	}

	public static int SkillListPlace(byte id)
	{
		// Gives the position of the id in this fixed list: id 2 gives 0 and id 6 gives 16. An id
		// not in the list gives -1 from FindIndex, so it sorts ahead of all listed ids.
		return new List<int>
		{
			2,
			3,
			17,
			15,
			16,
			9,
			10,
			1,
			7,
			11,
			8,
			12,
			13,
			14,
			4,
			5,
			6
		}.FindIndex((int o) => o == (int)id);
	}

	public override void RefreshScreen()
	{
		base.RefreshScreen();
		if (this.onActivateTheScreen != null)
		{
			this.onActivateTheScreen();
			this.onActivateTheScreen = null;
		}
		// titleText comes from OnResoursesLoaded or TutorialPart; while it is still empty, the
		// panel title is left alone.
		if (!string.IsNullOrEmpty(this.titleText))
		{
			NavigationPanelHelper.ChangeCrossPanelTitle(this.titleText, false, Color.red);
		}
	}

	public void TrainFighter()
	{
		if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            return;
        }
					
        // Opens the training screen on its training tab for this fighter, then opens a cross panel
        // with currency shown and no title.
        TrainingFighterScreen trainingFighterScreen = (TrainingFighterScreen)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Training_TrainingScreen, false, false, true, true);
        trainingFighterScreen.Init(TrainingTabsEnum.TRAINING, null, this.fighter, null);
        trainingFighterScreen.Open(false);
        TitleWithCross navigationPanel = (TitleWithCross)Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
        navigationPanel.SetCurrencyState(true, true);
        navigationPanel.SetNoTitleMode();
	}

	public void TutorialPart(Action activateTutorialPart, FighterInfoJsonData fighterInfo, Texture2D fighterT)
	{
		this.trainButton.SetActive(false);
		this.FighterSkillsDataGrid.onCustomSort = ((Transform a, Transform b) => FighterSkills.SkillListPlace(a.GetComponent<SkillsListItem>().skillId).CompareTo(FighterSkills.SkillListPlace(b.GetComponent<SkillsListItem>().skillId)));
		this.FighterSkillsDataGrid.Reposition();
		this.FighterSkillsDataGrid.enabled = true;
		this.onActivateTheScreen = activateTutorialPart;
        // The portrait uses the tutorial manager's player fighter ID, not the ID in fighterInfo.
        this.portrait.mainTexture = Singleton<IconManager>.Instance.ForceLoadIcon(Singleton<TutorialManager>.Instance.PlayerFighterJsonData.FighterInfo.ID, IconType.FighterStand);
		this.titleText = fighterInfo.FighterInfo.FullName;
		this.FillTutorialData(fighterInfo);
	}

	private void FillTutorialData(FighterInfoJsonData fighterInfo)
	{
		// The tutorial path sets isExecuted, so a later OnEnable does not call FillSkills over
		// this data.
		this.isExecuted = true;

        FighterHelper fighterHelper = Singleton<FighterHelper>.Instance;
        FighterSkillsEntryJson fighterSkillsEntryJson = fighterInfo.FighterSkills.Find((FighterSkillsEntryJson s) => s.SkillId == 5);
		if (fighterSkillsEntryJson != null)
		{
			// Unlike the live path, a base row is created only when its JSON entry exists, and the
			// health row gets no background call.
			this.skillsData.conditionItem = this.GetNewListItem(this.SkillsDataGrid);
			this.skillsData.conditionItem.Init((byte)5, fighterSkillsEntryJson.SkillPoints, fighterHelper.GetBarValue(fighterSkillsEntryJson.SkillPoints), true);
		}
		FighterSkillsEntryJson fighterSkillsEntryJson2 = fighterInfo.FighterSkills.Find((FighterSkillsEntryJson s) => s.SkillId == 4);
		if (fighterSkillsEntryJson2 != null)
		{
			this.skillsData.agilityItem = this.GetNewListItem(this.SkillsDataGrid);
			this.skillsData.agilityItem.Init((byte)4, fighterSkillsEntryJson2.SkillPoints, fighterHelper.GetBarValue(fighterSkillsEntryJson2.SkillPoints), true);
		}
		FighterSkillsEntryJson fighterSkillsEntryJson3 = fighterInfo.FighterSkills.Find((FighterSkillsEntryJson s) => s.SkillId == 6);
		if (fighterSkillsEntryJson3 != null)
		{
			this.skillsData.strengthItem = this.GetNewListItem(this.SkillsDataGrid);
			this.skillsData.strengthItem.Init((byte)6, fighterSkillsEntryJson3.SkillPoints, fighterHelper.GetBarValue(fighterSkillsEntryJson3.SkillPoints), true);
		}
		this.skillsData.healthItem = this.GetNewListItem(this.SkillsDataGrid);
		this.skillsData.healthItem.Init(ScriptLocalization.Game_Skills.health, fighterInfo.FighterInfo.MaxHealth);
		bool flag = false;
        foreach (FighterSkillsEntryJson current in fighterInfo.FighterSkills)
		{
            // Base skills are excluded here by the explicit ids 4, 5 and 6 rather than by
            // isBaseType.
            if (current.SkillId < 100 && current.SkillId != 6 && current.SkillId != 4 && current.SkillId != 5)
			{
				SkillsListItem skillsListItem = this.GetNewListItem(this.FighterSkillsDataGrid);
				skillsListItem.Init(current.SkillId, current.SkillPoints, Util.GetSkillBarFillValue(fighterInfo.FighterInfo.Level, current.SkillPoints), false);
				this.skillListItems.Add(skillsListItem);
			}
		}
		this.FighterSkillsDataGrid.onCustomSort = ((Transform a, Transform b) => FighterSkills.SkillListPlace(a.GetComponent<SkillsListItem>().skillId).CompareTo(FighterSkills.SkillListPlace(b.GetComponent<SkillsListItem>().skillId)));
		this.SkillsDataGrid.Reposition();
		this.FighterSkillsDataGrid.Reposition();
		this.skillListItems.Sort((SkillsListItem a, SkillsListItem b) => FighterSkills.SkillListPlace(a.skillId).CompareTo(FighterSkills.SkillListPlace(b.skillId)));
		foreach (SkillsListItem current2 in this.skillListItems)
		{
			current2.SetBG(flag);
			flag = !flag;
		}
	}

	public void ActivateTutorialPart(List<byte> highlights)
	{
		this.FighterSkillsDataGrid.onCustomSort = ((Transform a, Transform b) => FighterSkills.SkillListPlace(a.GetComponent<SkillsListItem>().skillId).CompareTo(FighterSkills.SkillListPlace(b.GetComponent<SkillsListItem>().skillId)));
		this.FighterSkillsDataGrid.Reposition();
		this.FighterSkillsDataGrid.enabled = true;
		// If no rows were recorded, they are collected from the grid's children so that
		// highlighting still works.
		if (this.skillListItems == null || this.skillListItems.Count == 0)
		{
			this.skillListItems = this.FighterSkillsDataGrid.GetComponentsInChildren<SkillsListItem>().ToList<SkillsListItem>();
		}
		// All highlights are cleared first, so only the ids in highlights stay lit after each
		// call.
		foreach (SkillsListItem current in this.skillListItems)
		{
			current.DeactivateTutorialLight();
		}
		foreach (SkillsListItem current2 in this.skillListItems.FindAll((SkillsListItem p) => highlights.Contains(p.skillId)))
		{
			current2.ActivateTutorialLight();
		}
	}
}
