/*
 * Lets the player build a training session from four picks: a fighter, a training type, a trainer
 * and a gym item. Each pick has its own tab, and that tab's grid of cells is destroyed and rebuilt
 * on every tab switch or refresh. Init preloads icons and gym data, then the InitFinal coroutine
 * picks a default fighter and opens the requested tab. FillElements builds a Compability for each
 * cell from the current picks and TS_Guru checks, which drives the cell's state, sorting and press
 * popups. OnTrainClicked sends the picks to the server, and a tutorial chain starts once
 * navigation and init are both done.
 */
using Assets.Scripts.User;
using Assets.Scripts.UserData;
using Common.Enums;
using Common.Models;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;

/// <summary>
/// The four selection fields and CurrentPressedTab are the shared state every handler reads and
/// writes. The Previous*Cell fields only ever point at live cells of the current grid.
/// </summary>
public class TrainingFighterScreen : MMAScreen
{
	public enum FightSkillsType
	{
		all,
		baseSkills,
		fightSkills
	}

	#region Fields

	/// <summary>
	/// Built in Init: an empty first entry, then the fighter, training, trainer and item titles.
	/// </summary>
	private string[] TrainingTabsNames;

	[SerializeField]
	private TabsPanel TrainingTabs;

	[SerializeField]
	private UIGrid ElementsGrid;

	[SerializeField]
	private UIScrollView ElementsScroll;

	[SerializeField]
	private UILabel CategoryLabel;

	[SerializeField]
	private UILabel FeeLabel;

	[SerializeField]
	private UILabel TimeHeaderLabel;

	[SerializeField]
	private UITable priceTable;

	[SerializeField]
	private UILabel totalTimeLabel;

	[SerializeField]
	private UILabel totalGold;

	[SerializeField]
	private GameObject trainTutorialGo;

	/// <summary>
	/// Stays null until InitFinal picks one, and is set to null when the screen opens from an item.
	/// </summary>
	private FighterInfo selectedFighter;

	/// <summary>
	/// Key into HiredTrainersDetailed and the TrainerGSI grid; InitFinal always clears it.
	/// </summary>
	private System.Nullable<short> selectedTrainerID;

	/// <summary>
	/// Key into the gym's bought items; the selectedItem property resolves it on each read.
	/// </summary>
	private System.Nullable<long> selectedItemID;

	private GymBoughtItem selectedItem
	{
		get
		{
			// Looked up again on every access rather than cached; null whenever no ID is stored.
			return (selectedItemID.HasValue) ? Singleton<GymManager>.Instance.Gym.GetBoughtItem(selectedItemID.Value) : null;
		}
	}

	/// <summary>
	/// Key into the TrainingTypeGSI grid; neither Init nor InitFinal resets it, so an earlier value
	/// carries over.
	/// </summary>
	private System.Nullable<byte> selectedTraining;
	#endregion

	#region CellPrefabs
	
	[SerializeField]
	private TrainingScreen_Fighter FighterCellPrefab;

	[SerializeField]
	private TrainingScreen_Trainer TrainerCellPrefab;

	[SerializeField]
	private TrainingScreen_Training TrainingCellPrefab;

	[SerializeField]
	private TrainingScreen_Equipment ItemCellPrefab;
	#endregion

	/// <summary>
	/// Cells of the current tab. FillElements rebuilds the list whenever it is null, and
	/// ClearGridItems sets it to null, so every tab switch starts a fresh list.
	/// </summary>
	private List<TrainingScreenElement> GenericCellsList;

	private TS_BarHandler barHandler;

	/// <summary>
	/// Each Previous*Cell points at the cell last pressed, or found selected, on the current grid.
	/// The Deselect* popup callbacks read these to recover the value the player just pressed.
	/// </summary>
	private TrainingScreen_Fighter PreviousFighterCell;

	private TrainingScreen_Trainer PreviousTrainerCell;

	private TrainingScreen_Training PreviousTrainingCell;
	
	private TrainingScreen_Equipment PreviousItemCell;

	/// <summary>
	/// NOT_DEFINED until the first TabSelected. Setting it back to NOT_DEFINED forces the next
	/// TabSelected to rebuild, even for the same tab.
	/// </summary>
	private TrainingTabsEnum CurrentPressedTab;
	
	/// <summary>
	/// Counts OnResoursesLoaded calls since Init set it to zero.
	/// </summary>
	private int loadedResourcesCount;

	/// <summary>
	/// isInitComplete and isNavigationShowed must both be true before TryToActivateNavigation
	/// starts the tutorial. This works whichever of InitFinal and ShowNavigation runs last, since
	/// each sets its flag and then tries.
	/// </summary>
	private bool isInitComplete;
	
	private bool isNavigationShowed;

	/// <summary>
	/// While true, OnItemPressed ignores every press; only SetElementsBlockState changes it, and
	/// only in navigation mode.
	/// </summary>
	private bool tutoriaBlockSelect;

	private TrainingScreen_Fighter selectedFighterTutorial;

	public override void OnResoursesLoaded()
	{
		loadedResourcesCount++;
	}

	/// <summary>
	/// Tutorial step callbacks are armed by the Activate* methods and fired by the matching Check*
	/// method or tab delegate.
	/// </summary>
	private Action onCompleteFighterTutorialAction;

	private Action onSelectFighterAction;

	private Action onCompleteTrainingTutorialAction;

	private Action onSelectTrainingTutorialAction;

	private TrainingScreen_Training selectedTrainingTutorial;

	/// <summary>
	/// Added lazily by TutorialAutoSelectTrainer to scroll a chosen cell into the centre.
	/// </summary>
	private UICenterOnChild centerer;

	[SerializeField]
	private GameObject helpPanel;

	private Action onCompleteTrainTutorialAction;

	private Action onCompleteTrainerTutorialAction;

	private Action onSelectTrainerTutorialAction;

	/// <summary>
	/// One message object, reused by ShowMessageBob so repeated hints only change its text.
	/// </summary>
	private TutorialStepData bobData;

	/// <summary>
	/// Starts the screen. With ifFromItem, that bought item is chosen and no fighter is; otherwise
	/// preselectedFighter is kept only if it is available. Icons are preloaded, the loading
	/// animation is shown and scrolling is off until gym additionals load. Then InitFinal finishes
	/// at the next end of frame, and completeInit runs there, not here.
	/// </summary>
	public void Init(TrainingTabsEnum trainingTabActive, System.Nullable<long> ifFromItem, FighterInfo preselectedFighter = null, System.Action completeInit = null)
	{
		TrainingTabsNames = new string[]
		{
			string.Empty,
			ScriptLocalization.Game_Training.fighter.ToUpper(),
			ScriptLocalization.Screens_Titles.training.ToUpper(),
			ScriptLocalization.Game_Training.trainer.ToUpper(),
			ScriptLocalization.Game_Training.item.ToUpper()
		};
		this.CurrentPressedTab = TrainingTabsEnum.NOT_DEFINED;
		this.selectedItemID = ifFromItem;
		this.selectedFighter = preselectedFighter;
		this.loadedResourcesCount = 0;
		Singleton<IconManager>.Instance.PreloadFightersFromList(Singleton<GymManager>.Instance.Gym.AllFighters, this, false);
		Singleton<IconManager>.Instance.PreloadPlacedItemIcons(this);
		Singleton<PopupSystem>.Instance.ShowLoadingAnimation(null, null);
		// Scrolling stays off until InitFinal turns it back on after the grid exists.
		this.ElementsScroll.enabled = false;
		Singleton<GymManager>.Instance.Gym.LoadAllAdditionalsInGym(
            delegate
            {
                // The load callback can arrive after the screen is gone, so the coroutine starts
                // only while it is alive.
                if (this.isAlive)
                {
                    base.StartCoroutine(InitFinal(trainingTabActive, this.selectedItemID, completeInit));
                }
            }, 
            delegate(short errorCode)
            {
                // On failure InitFinal never runs, so isInitComplete stays false and the tutorial
                // chain never starts.
                OperationErrorHandler.MessagePopupWithScreenBack(errorCode, null);
            });
	}

	private IEnumerator InitFinal(TrainingTabsEnum trainingTabActive, long? ifFromItem, Action completeInit)
	{
		// Waiting for the end of the frame lets the scroll panel be re-enabled and its anchors
		// updated after this frame's layout.
		yield return new WaitForEndOfFrame();
		this.ElementsScroll.enabled = true;
		this.ElementsScroll.GetComponent<UIPanel>().UpdateAnchors();
		this.barHandler = base.GetComponent<TS_BarHandler>();
		this.selectedTrainerID = null;
		// Without an item, an available preselected fighter is kept. Otherwise the first available
		// fighter in OwnedFighters enumeration order replaces it; if none is available, the field
		// is left as it was.
		if (ifFromItem == null)
		{
			this.selectedItemID = null;
			if (this.selectedFighter == null || !this.selectedFighter.IsAvailable())
			{
				using (IEnumerator<KeyValuePair<long, FighterInfo>> enumerator = Singleton<GymManager>.Instance.Gym.OwnedFighters.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<long, FighterInfo> current = enumerator.Current;
						if (current.Value.IsAvailable())
						{
							this.selectedFighter = current.Value;
							break;
						}
					}
				}
			}
		}
		else
		{
			// Opening from an item clears the fighter, so no fighter is preselected alongside it.
			this.selectedItemID = ifFromItem;
			this.selectedFighter = null;
		}
		// The tabs must be set up before TabSelected marks one of them selected, and barHandler
		// must be initialised before UpdateStats.
		this.TrainingTabs.InitWithTitles(this.TrainingTabsNames, new Action<int>(this.TabSelected));
		this.barHandler.Init();
		this.barHandler.UpdateStats(this.selectedFighter, this.selectedTraining, this.selectedItemID, this.selectedTrainerID);
		// CurrentPressedTab is still NOT_DEFINED here, so this call always builds the grid.
		this.TabSelected((int)trainingTabActive);
		this.UpdateTicks();
		this.UpdateTotalCost();
		if (completeInit != null)
		{
			completeInit();
		}
		// Set only after completeInit. TryToActivateNavigation then starts the tutorial if
		// ShowNavigation already arrived.
		this.isInitComplete = true;
		TryToActivateNavigation();
		Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
		yield break;
	}

	private void TabSelected(int tab)
	{
		TabSelected(tab, false);
	}

	/// <summary>
	/// Rebuilds the grid for tabN; the same tab is skipped unless _refresh is true, which
	/// RefreshTrainingScreen uses to redraw after picks change. The fee label shows only on the
	/// trainer tab. On the item tab, the time column reads total time once a training is picked and
	/// reduction otherwise.
	/// </summary>
	private void TabSelected(int tabN, bool _refresh)
	{
		TrainingTabsEnum trainingTabsEnum = (TrainingTabsEnum)tabN;
		if (this.CurrentPressedTab == trainingTabsEnum && !_refresh)
		{
			return;
		}
		this.TrainingTabs.SetSelectedTab(tabN);
		this.CurrentPressedTab = trainingTabsEnum;
		this.ClearGridItems();
		this.FeeLabel.gameObject.SetActive(false);
		switch (trainingTabsEnum)
		{
		case TrainingTabsEnum.FIGHTER:
			this.CategoryLabel.text = ScriptLocalization.Game_Training.fighter;
			this.TimeHeaderLabel.text = string.Empty;
			this.FillElements();
			break;
		case TrainingTabsEnum.TRAINING:
			this.CategoryLabel.text = ScriptLocalization.Screens_Titles.training;
			this.TimeHeaderLabel.text = string.Empty;
			this.FillElements();
			break;
		case TrainingTabsEnum.TRAINER:
			this.CategoryLabel.text = ScriptLocalization.Game_Training.trainer;
			this.FeeLabel.gameObject.SetActive(true);
			this.TimeHeaderLabel.text = ScriptLocalization.Game_Training.totalTime;
			this.FillElements();
			break;
		case TrainingTabsEnum.ITEM:
			this.CategoryLabel.text = ScriptLocalization.Game_Training.item;
			if (this.selectedTraining.HasValue)
			{
				this.TimeHeaderLabel.text = ScriptLocalization.Game_Training.totalTime;
			}
			else
			{
				this.TimeHeaderLabel.text = ScriptLocalization.Game_Common.reduction;
			}
			this.FillElements();
			break;
		}
		// Layout and scroll are reset now; FillElements' delayed ResetScrollView repeats this 0.35
		// seconds later.
		this.ElementsGrid.Reposition();
		this.ElementsScroll.ResetPosition();
	}

	private void ClearGridItems()
	{
		// DestroyImmediate is what lets this loop end. Destroy is deferred to the end of the
		// frame, so childCount would never drop inside the loop.
		while (this.ElementsGrid.transform.childCount > 0)
		{
			UnityEngine.Object.DestroyImmediate(this.ElementsGrid.transform.GetChild(0).gameObject);
		}
		// Nulling the list makes FillElements create new cells. The Previous*Cell fields are
		// cleared because their cells were just destroyed, and IsSelectedElement sets them again.
		if (this.GenericCellsList != null)
		{
			this.GenericCellsList.Clear();
			this.GenericCellsList = null;
		}
		this.PreviousFighterCell = null;
		this.PreviousItemCell = null;
		this.PreviousTrainerCell = null;
		this.PreviousTrainingCell = null;
	}

	/// <summary>
	/// Adds one cell per hired trainer, each given the current training and item. Returns TS_Guru's
	/// compatible-trainer names for the selected training, or null when no training is chosen.
	/// CheckTrainerCompability matches cells against that list by GetValueName.
	/// </summary>
	private IEnumerable<string> FillTrainerElements()
	{
		IEnumerable<string> enumerable = null;
		if (this.selectedTraining.HasValue)
		{
			enumerable = TS_Guru.ListOfCompatibleTrainers(this.selectedTraining);
		}
		foreach (KeyValuePair<short, TrainerGRSIDetailed> keyValuePair in Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed)
		{
			TrainingScreen_Trainer trainingScreen_Trainer = UnityEngine.Object.Instantiate<GameObject>(this.TrainerCellPrefab.gameObject).GetComponent<TrainingScreen_Trainer>();
			trainingScreen_Trainer.Init(keyValuePair.Value.id, new Action<GridItem>(this.OnItemPressed), new Action<TrainingScreenElement, bool>(this.RefreshTrainingScreen), this.selectedTraining, this.selectedItem);
			this.GenericCellsList.Add(trainingScreen_Trainer);
		}
		return enumerable;
	}

	/// <summary>
	/// Adds one cell per PairedItems group that holds at least one item placed in the gym with
	/// allowed training types. That cell gets the IDs of every placed item in the group, even those
	/// without training types, and the group key doubles as the icon ID. Returns compatible item
	/// names for the selected training, or null without one.
	/// </summary>
	private IEnumerable<string> FillItemsElements()
	{
		IEnumerable<string> enumerable = null;
		if (this.selectedTraining.HasValue)
		{
			enumerable = TS_Guru.ListOfCompatibleItems(this.selectedTraining);
		}
		List<TrainingScreen_Equipment> list = new List<TrainingScreen_Equipment>();
		foreach (KeyValuePair<short, Dictionary<long, GymBoughtItem>> keyValuePair in Singleton<GymManager>.Instance.Gym.PairedItems)
		{
			if (keyValuePair.Value.Any((KeyValuePair<long, GymBoughtItem> i) => i.Value.isOnGym && i.Value.AllowedTrainingTypes.Count > 0))
			{
				List<long> list2 = new List<long>();
				foreach (KeyValuePair<long, GymBoughtItem> keyValuePair2 in keyValuePair.Value)
				{
					if (keyValuePair2.Value.isOnGym)
					{
						list2.Add(keyValuePair2.Key);
					}
				}
				TrainingScreen_Equipment trainingScreen_Equipment = UnityEngine.Object.Instantiate<GameObject>(this.ItemCellPrefab.gameObject).GetComponent<TrainingScreen_Equipment>();
				list.Add(trainingScreen_Equipment);
				Texture2D icon = Singleton<IconManager>.Instance.GetIcon(IconType.GymItem, (long)((int)keyValuePair.Key));
				trainingScreen_Equipment.Init(list2, new Action<GridItem>(this.OnItemPressed), new Action<TrainingScreenElement, bool>(this.RefreshTrainingScreen), icon, this.selectedTraining, this.selectedTrainerID);
				this.GenericCellsList.Add(trainingScreen_Equipment);
			}
		}
		return enumerable;
	}

	/// <summary>
	/// One cell per owned fighter, with its face icon. No name list is returned, since
	/// CheckFighterCompability only looks at availability and at which picks exist.
	/// </summary>
	private void FillFighterElements()
	{
		foreach (KeyValuePair<long, FighterInfo> keyValuePair in Singleton<GymManager>.Instance.Gym.OwnedFighters)
		{
			TrainingScreen_Fighter trainingScreen_Fighter = UnityEngine.Object.Instantiate<GameObject>(this.FighterCellPrefab.gameObject).GetComponent<TrainingScreen_Fighter>();
			Texture2D icon = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, (long)keyValuePair.Value.ID);
			trainingScreen_Fighter.Init(keyValuePair.Value, new Action<GridItem>(this.OnItemPressed), new Action<TrainingScreenElement, bool>(this.RefreshTrainingScreen), icon);
			this.GenericCellsList.Add(trainingScreen_Fighter);
		}
	}

	/// <summary>
	/// One cell per training type in the storage grid. These cells get no refresh callback, so they
	/// never call RefreshTrainingScreen. Returns TS_Guru's names of trainings compatible with the
	/// selected trainer and item.
	/// </summary>
	private IEnumerable<string> FillTrainingElements()
	{
		foreach (KeyValuePair<byte, TrainingTypeGRSI> keyValuePair in Storage.GetGrid<TrainingTypeGSI>().Values)
		{
			TrainingScreen_Training trainingScreen_Training = UnityEngine.Object.Instantiate<GameObject>(this.TrainingCellPrefab.gameObject).GetComponent<TrainingScreen_Training>();
			trainingScreen_Training.Init(keyValuePair.Key, keyValuePair.Value, null, new Action<GridItem>(this.OnItemPressed));
			this.GenericCellsList.Add(trainingScreen_Training);
		}
		return TS_Guru.ListOfCompatibleTrainings(this.selectedTrainerID, this.selectedItem);
	}

	/// <summary>
	/// Builds cells for CurrentPressedTab when the list is null, then parents each one to the grid
	/// and gives it a state. A cell matching the current pick is selected; any other gets the state
	/// of a Compability filled by the tab's Check* method. trainings holds the Fill* name list and
	/// stays null if the list already existed.
	/// </summary>
	private void FillElements()
	{
		IEnumerable<string> trainings = null;
		if (this.GenericCellsList == null)
		{
			this.GenericCellsList = new List<TrainingScreenElement>();
			TrainingTabsEnum currentPressedTab = this.CurrentPressedTab;
			switch (currentPressedTab)
			{
			case TrainingTabsEnum.FIGHTER:
				this.FillFighterElements();
				break;
			case TrainingTabsEnum.TRAINING:
				trainings = this.FillTrainingElements();
				break;
			case TrainingTabsEnum.TRAINER:
				trainings = this.FillTrainerElements();
				break;
			case TrainingTabsEnum.ITEM:
				trainings = this.FillItemsElements();
				break;
			}
		}
		foreach (TrainingScreenElement trainingScreenElement in this.GenericCellsList)
		{
			trainingScreenElement.transform.SetParent(this.ElementsGrid.transform);
			Util.ResetTransform(trainingScreenElement.transform);
			Compability compability = new Compability();
			// A selected cell keeps the fresh Compability untouched by any Check* method, and its
			// tabs are updated from that.
			if (this.IsSelectedElement(trainingScreenElement))
			{
				trainingScreenElement.SetState(GridItem.State.selected);
			}
			else
			{
				// Every non-selected cell first gets the fighter flag from the current fighter's
				// availability; CheckFighterCompability may then overwrite it on the fighter tab.
				if (this.selectedFighter != null && this.selectedFighter.IsAvailable())
				{
					compability.FighterState = CompabilityState.COMPATIBLE;
				}
				switch (this.CurrentPressedTab)
				{
				case TrainingTabsEnum.FIGHTER:
					this.CheckFighterCompability(compability, trainingScreenElement);
					break;
				case TrainingTabsEnum.TRAINING:
					this.CheckTrainingCompability(compability, trainingScreenElement, trainings);
					break;
				case TrainingTabsEnum.TRAINER:
					this.CheckTrainerCompability(compability, trainingScreenElement, trainings);
					break;
				case TrainingTabsEnum.ITEM:
					this.CheckItemCompability(compability, trainingScreenElement, trainings);
					break;
				default:
					break;
				}
				trainingScreenElement.SetState(compability.GetCompabilityState());
			}
			// An item cell with no top item is forced inactive after any compatibility state.
			// OnItemPressed answers an inactive cell with the missing item or trainer popup.
			if (trainingScreenElement is TrainingScreen_Equipment && trainingScreenElement.GetComponent<TrainingScreen_Equipment>().GetTopItemID() == null)
			{
				trainingScreenElement.SetState(GridItem.State.inactive);
			}
			trainingScreenElement.tabs.UpdateTabs(compability);
		}
		// Item cells sort by their own CompareTo; all other tabs use CellSorting.
		if (this.CurrentPressedTab == TrainingTabsEnum.ITEM)
		{
			this.ElementsGrid.onCustomSort = new Comparison<Transform>(this.ItemSorting);
		}
		else
		{
			this.ElementsGrid.onCustomSort = new Comparison<Transform>(this.CellSorting);
		}
		this.ElementsGrid.enabled = false;
		this.ElementsGrid.enabled = true;
		// Invoked by name, so renaming ResetScrollView silently breaks this call.
		base.Invoke("ResetScrollView", 0.35f);
		// Cells wobble while the current tab has no pick, and the tab strip wobbles once it has
		// one.
		this.WobbleElements(this.ShouldElementsWobble());
		this.WobbleTabs(!this.ShouldElementsWobble());
		// In navigation mode, tutorial highlights are added on every tab except the item tab.
		if (this.ShowingNavigation && this.CurrentPressedTab != TrainingTabsEnum.ITEM)
		{
			this.CustomHighlightElement();
		}
	}

	/// <summary>
	/// The fighter flag is COMPATIBLE or MISSING by availability. The other three flags only record
	/// that a pick exists and are never checked against this fighter.
	/// </summary>
	private void CheckFighterCompability(Compability comp, TrainingScreenElement trainingCell)
	{
		FighterInfo fighter = trainingCell.GetComponent<TrainingScreen_Fighter>().Fighter;
		if (fighter.IsAvailable())
		{
			comp.FighterState = CompabilityState.COMPATIBLE;
		}
		else
		{
			comp.FighterState = CompabilityState.MISSING;
		}
		if (this.selectedItem != null)
		{
			comp.ItemState = CompabilityState.COMPATIBLE;
		}
		if (this.selectedTraining != null)
		{
			comp.TrainingState = CompabilityState.COMPATIBLE;
		}
		if (this.selectedTrainerID != null)
		{
			comp.TrainerState = CompabilityState.COMPATIBLE;
		}
	}

	/// <summary>
	/// The training flag is always COMPATIBLE. If the cell's name is in common (trainings allowed
	/// by the current trainer and item), both other flags become COMPATIBLE. Otherwise, with an
	/// item or trainer selected, its flag is COMPATIBLE if it can teach this training, MISMATCH if
	/// only another in the gym can, and MISSING if none can. With nothing selected, the flag is set
	/// only to MISSING, or left alone.
	/// </summary>
	private void CheckTrainingCompability(Compability comp, TrainingScreenElement trainingCell, IEnumerable<string> common)
	{
		comp.TrainingState = CompabilityState.COMPATIBLE;
		byte valueId = trainingCell.GetComponent<TrainingScreen_Training>().GetValueId();
		if (common != null && common.Contains(trainingCell.GetValueName()))
		{
			comp.ItemState = CompabilityState.COMPATIBLE;
			comp.TrainerState = CompabilityState.COMPATIBLE;
			return;
		}
		if (this.selectedItem != null)
		{
			if (TS_Guru.CanItemTeach(this.selectedItem, new System.Nullable<byte>(trainingCell.GetValueId())))
			{
				comp.ItemState = CompabilityState.COMPATIBLE;
			}
			else if (TS_Guru.CanAnyItemTeachInGym(new System.Nullable<byte>(valueId)))
			{
				comp.ItemState = CompabilityState.MISMATCH;
			}
			else
			{
				comp.ItemState = CompabilityState.MISSING;
			}
		}
		else if (!TS_Guru.CanAnyItemTeachInGym(new System.Nullable<byte>(valueId)))
		{
			comp.ItemState = CompabilityState.MISSING;
		}
		if (this.selectedTrainerID != null)
		{
			if (TS_Guru.CanTrainerTeach(this.selectedTrainerID, new System.Nullable<byte>(valueId)))
			{
				comp.TrainerState = CompabilityState.COMPATIBLE;
			}
			else if (TS_Guru.CanAnyTrainerTeach(new System.Nullable<byte>(valueId), false))
			{
				comp.TrainerState = CompabilityState.MISMATCH;
			}
			else
			{
				comp.TrainerState = CompabilityState.MISSING;
			}
		}
		else if (!TS_Guru.CanAnyTrainerTeach(new System.Nullable<byte>(valueId), false))
		{
			comp.TrainerState = CompabilityState.MISSING;
		}
	}

	/// <summary>
	/// Sorts the cell's items by cooldown before reading its top item, so the top item follows that
	/// order; topItemID.Value needs the cell to hold one. A top item in use makes the item MISSING
	/// and skips every other flag. Otherwise the training flag comes from common or CanItemTeach.
	/// The trainer flag is COMPATIBLE when at least one training suits both the selected trainer
	/// and this item.
	/// </summary>
	private void CheckItemCompability(Compability comp, TrainingScreenElement trainingCell, IEnumerable<string> common)
	{
		trainingCell.GetComponent<TrainingScreen_Equipment>().SortByCoolDown();
		long? topItemID = trainingCell.GetComponent<TrainingScreen_Equipment>().GetTopItemID();
		if (Singleton<GymManager>.Instance.Gym.GetBoughtItem(topItemID.Value).InUse)
		{
			comp.ItemState = CompabilityState.MISSING;
		}
		else
		{
			comp.ItemState = CompabilityState.COMPATIBLE;
			if (common != null && common.Contains(trainingCell.GetValueName()))
			{
				comp.TrainingState = CompabilityState.COMPATIBLE;
			}
			else if (this.selectedTraining != null)
			{
				if (TS_Guru.CanItemTeach(Singleton<GymManager>.Instance.Gym.GetBoughtItem(topItemID.Value), this.selectedTraining))
				{
					comp.TrainingState = CompabilityState.COMPATIBLE;
				}
				else
				{
					comp.TrainingState = CompabilityState.MISMATCH;
				}
			}
			if (this.selectedTrainerID != null)
			{
				if (TS_Guru.ListOfCompatibleTrainings(this.selectedTrainerID, Singleton<GymManager>.Instance.Gym.GetBoughtItem(topItemID.Value)).Any<string>())
				{
					comp.TrainerState = CompabilityState.COMPATIBLE;
				}
				else
				{
					comp.TrainerState = CompabilityState.MISMATCH;
				}
			}
		}
	}

	/// <summary>
	/// The direct cast holds because this runs only on the trainer tab. A hired trainer who is
	/// already training is MISSING and nothing else is checked. Otherwise the training flag is
	/// COMPATIBLE via common or CanTrainerTeach, or MISMATCH for a selected training this trainer
	/// cannot teach. The item flag is COMPATIBLE when this trainer and the selected item share a
	/// training, else MISMATCH.
	/// </summary>
	private void CheckTrainerCompability(Compability comp, TrainingScreenElement trainingCell, IEnumerable<string> common)
	{
		TrainingScreen_Trainer trainingScreen_Trainer = (TrainingScreen_Trainer)trainingCell;
		if (Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed.ContainsKey(trainingScreen_Trainer.TrainerId) && Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed[trainingScreen_Trainer.TrainerId].IsTraining)
		{
			comp.TrainerState = CompabilityState.MISSING;
			return;
		}
		comp.TrainerState = CompabilityState.COMPATIBLE;
		if (common != null && common.Contains(trainingScreen_Trainer.GetValueName()))
		{
			comp.TrainingState = CompabilityState.COMPATIBLE;
		}
		else if (this.selectedTraining != null)
		{
			if (TS_Guru.CanTrainerTeach(new short?(trainingScreen_Trainer.TrainerId), this.selectedTraining))
			{
				comp.TrainingState = CompabilityState.COMPATIBLE;
			}
			else
			{
				comp.TrainingState = CompabilityState.MISMATCH;
			}
		}
		if (this.selectedItem != null)
		{
			if (TS_Guru.ListOfCompatibleTrainings(new short?(trainingScreen_Trainer.TrainerId), this.selectedItem).Any<string>())
			{
				comp.ItemState = CompabilityState.COMPATIBLE;
				return;
			}
			comp.ItemState = CompabilityState.MISMATCH;
		}
	}

	/// <summary>
	/// Reached only through FillElements' Invoke; it also reactivates the scroll view's object.
	/// </summary>
	private void ResetScrollView()
	{
		this.ElementsGrid.Reposition();
		this.ElementsScroll.ResetPosition();
		this.ElementsScroll.gameObject.SetActive(true);
	}

	/// <summary>
	/// Sorts by three keys: ready-to-collect cells first (b compared to a puts true before false),
	/// then GetCurrentState ascending, then GetSortingValue descending. Example: two cells that are
	/// not ready, in the same state, with sorting values 5 and 9. Then 9.CompareTo(5) is 1, so they
	/// come out as 9 then 5.
	/// </summary>
	private int CellSorting(Transform a, Transform b)
	{
		TrainingScreenElement component = a.GetComponent<TrainingScreenElement>();
		TrainingScreenElement component2 = b.GetComponent<TrainingScreenElement>();
		int num = 0;
		num = component2.ReadyToCollect().CompareTo(component.ReadyToCollect());
		if (num == 0)
		{
			num = component.GetCurrentState().CompareTo(component2.GetCurrentState());
		}
		if (num == 0)
		{
			num = component2.GetSortingValue().CompareTo(component.GetSortingValue());
		}
		return num;
	}

	private int ItemSorting(Transform a, Transform b)
	{
		return a.GetComponent<TrainingScreen_Equipment>().CompareTo(b.GetComponent<TrainingScreen_Equipment>());
	}

	/// <summary>
	/// Toggles the TweenScale under each cell. When stopping, the first child's scale goes back to
	/// one, so a cell does not stay at whatever scale the tween had reached.
	/// </summary>
	private void WobbleElements(bool wob)
	{
		using (List<TrainingScreenElement>.Enumerator enumerator = this.GenericCellsList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				TrainingScreenElement current = enumerator.Current;
				current.GetComponentInChildren<TweenScale>().enabled = wob;
				if (!wob)
				{
					current.transform.GetChild(0).localScale = Vector3.one;
				}
			}
		}
	}

	/// <summary>
	/// True when the current tab has no pick yet; NOT_DEFINED gives false.
	/// </summary>
	private bool ShouldElementsWobble()
	{
		bool result = false;
		switch (this.CurrentPressedTab)
		{
		case TrainingTabsEnum.FIGHTER:
			result = (this.selectedFighter == null);
			break;
		case TrainingTabsEnum.TRAINING:
			result = (this.selectedTraining == null);
			break;
		case TrainingTabsEnum.TRAINER:
			result = (this.selectedTrainerID == null);
			break;
		case TrainingTabsEnum.ITEM:
			result = (this.selectedItem == null);
			break;
		}
		return result;
	}

	private void WobbleTrainButton(bool wob)
	{
		this.barHandler.TrainButton.GetComponentInChildren<TweenScale>().enabled = wob;
	}

	/// <summary>
	/// The train button wobbles only when all four picks are made.
	/// </summary>
	private bool ShouldTrainButtonWobble()
	{
		return this.selectedFighter != null && this.selectedTraining != null && this.selectedTrainerID != null && this.selectedItem != null;
	}

	private void WobbleTabs(bool wob)
	{
		this.TrainingTabs.WobbleTabs(wob);
	}

	/// <summary>
	/// Returns whether a cell matches the current pick for its tab. As a side effect it stores the
	/// cell in the matching Previous*Cell, so a later press can clear its highlight. The training
	/// and trainer checks compare against int?, and the extra null test means nothing matches while
	/// that pick is empty.
	/// </summary>
	private bool IsSelectedElement(TrainingScreenElement _tse)
	{
		bool result = false;
		TrainingTabsEnum currentPressedTab = this.CurrentPressedTab;
		switch (currentPressedTab)
		{
		case TrainingTabsEnum.FIGHTER:
			if (this.selectedFighter != null && _tse.GetComponent<TrainingScreen_Fighter>().Fighter.ID == this.selectedFighter.ID)
			{
				this.PreviousFighterCell = (_tse as TrainingScreen_Fighter);
				result = true;
			}
			break;
		case TrainingTabsEnum.TRAINING:
		{
			byte valueId = _tse.GetComponent<TrainingScreen_Training>().GetValueId();
			System.Nullable<byte> nullable = this.selectedTraining;
			if (valueId == ((nullable == null) ? null : new int?((int)nullable.GetValueOrDefault())) && nullable != null)
			{
				this.PreviousTrainingCell = (_tse as TrainingScreen_Training);
				result = true;
			}
			break;
		}
		case TrainingTabsEnum.TRAINER:
		{
			short trainerId = _tse.GetComponent<TrainingScreen_Trainer>().TrainerId;
			System.Nullable<short> nullable2 = this.selectedTrainerID;
			if (trainerId == ((nullable2 == null) ? null : new int?((int)nullable2.GetValueOrDefault())) && nullable2 != null)
			{
				this.PreviousTrainerCell = (_tse as TrainingScreen_Trainer);
				result = true;
			}
			break;
		}
		// Item cells match on ID, the key UpdateTotalCost uses for the item grid, not on BoughtID,
		// which OnTrainClicked sends. GetTopItemID().Value needs the cell to hold an item.
		case TrainingTabsEnum.ITEM:
			if (this.selectedItem != null && Singleton<GymManager>.Instance.Gym.GetBoughtItem(_tse.GetComponent<TrainingScreen_Equipment>().GetTopItemID().Value).ID == this.selectedItem.ID)
			{
				this.PreviousItemCell = (_tse as TrainingScreen_Equipment);
				result = true;
			}
			break;
		}
		return result;
	}

	#region GridItemEvents
	/// <summary>
	/// Routes a cell press to its tab's handler. In navigation mode, limited, inactive or
	/// unavailable cells only show a hint; outside it, an inactive cell shows the missing item or
	/// trainer popup. After any handled press, cost, wobble, bar stats and ticks are refreshed,
	/// even when the press only opened a confirmation popup and changed no pick.
	/// </summary>
	private void OnItemPressed(GridItem theItem)
	{
		if (this.tutoriaBlockSelect)
		{
			return;
		}
		Compability myCompabilityItem = theItem.GetComponent<TrainingScreenElement>().tabs.GetMyCompabilityItem();
		if (this.ShowingNavigation && (myCompabilityItem.GetCompabilityState() == GridItem.State.limited || myCompabilityItem.GetCompabilityState() == GridItem.State.inactive || myCompabilityItem.GetCompabilityState() == GridItem.State.unavaiable))
		{
			this.ShowMessageBob(ScriptLocalization.Game_Navigation.selectHighlightedItem);
			return;
		}
		if (myCompabilityItem.GetCompabilityState() == GridItem.State.inactive)
		{
			Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.training_missingItemTrainer, null, false);
		}
		else
		{
			switch (this.CurrentPressedTab)
			{
			case TrainingTabsEnum.FIGHTER:
				this.SelectFighter(theItem, myCompabilityItem);
				break;
			case TrainingTabsEnum.TRAINER:
				this.SelectTrainer(theItem, myCompabilityItem);
				break;
			case TrainingTabsEnum.TRAINING:
				// Training is handled inline. PreviousTrainingCell is set to the pressed cell
				// before any popup, because DeselectItem, DeselectTrainer and
				// DeselectItemAndTrainer read the pressed training from it when confirmed.
				if (this.PreviousTrainingCell != null && this.PreviousTrainingCell.IsSelected())
				{
					this.PreviousTrainingCell.SetState(GridItem.State.normal);
				}
				this.PreviousTrainingCell = (theItem as TrainingScreen_Training);
				// A limited cell is not selected here. The popup offers to drop the conflicting
				// item, trainer or both, and confirming selects this training through the
				// Deselect* callback. Any other limited flag combination shows nothing and selects
				// nothing.
				if (myCompabilityItem.GetCompabilityState() == GridItem.State.limited)
				{
					if ((myCompabilityItem.ItemState == CompabilityState.MISMATCH && myCompabilityItem.TrainerState == CompabilityState.COMPATIBLE) || (myCompabilityItem.ItemState == CompabilityState.MISMATCH && myCompabilityItem.TrainerState == CompabilityState.NONE))
					{
						Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_wrongItem, new System.Action(this.DeselectItem), null, false, false);
					}
					else if ((myCompabilityItem.ItemState == CompabilityState.COMPATIBLE && myCompabilityItem.TrainerState == CompabilityState.MISMATCH) || (myCompabilityItem.ItemState == CompabilityState.NONE && myCompabilityItem.TrainerState == CompabilityState.MISMATCH))
					{
						Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_wrongTrainer, new System.Action(this.DeselectTrainer), null, false, false);
					}
					else if (myCompabilityItem.ItemState == CompabilityState.MISMATCH && myCompabilityItem.TrainerState == CompabilityState.MISMATCH)
					{
						Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_trainerCantTeach_1, new System.Action(this.DeselectItemAndTrainer), null, false, false);
					}
				}
				else
				{
					this.PreviousTrainingCell.SetState(GridItem.State.selected);
					this.selectedTraining = new System.Nullable<byte>(this.PreviousTrainingCell.GetValueId());
					// Tutorial progress for this step is checked only in navigation mode.
					if (this.ShowingNavigation)
					{
						this.CheckSelectedTrainingTutorial();
					}
				}
				break;
			case TrainingTabsEnum.ITEM:
				this.SelectItem(theItem, myCompabilityItem);
				break;
			}
			this.UpdateTotalCost();
			this.WobbleElements(this.ShouldElementsWobble());
			this.WobbleTrainButton(this.ShouldTrainButtonWobble());
			this.WobbleTabs(!this.ShouldElementsWobble());
			this.barHandler.UpdateStats(this.selectedFighter, this.selectedTraining, this.selectedItemID, this.selectedTrainerID);
			this.UpdateTicks();
		}
	}

	/// <summary>
	/// A trainer already training shows a popup and is not selected. A limited trainer opens a
	/// confirmation to drop the conflicting item, training or both; since CurrentPressedTab is
	/// TRAINER, the Deselect* callbacks then pick this trainer from PreviousTrainerCell. Otherwise
	/// the trainer is selected, and costs, bar and ticks update at once.
	/// CheckSelectedTrainerTutorial runs whether or not a pick was made.
	/// </summary>
	private void SelectTrainer(GridItem theItem, Compability comp)
	{
		if (this.PreviousTrainerCell != null && this.PreviousTrainerCell.IsSelected())
		{
			this.PreviousTrainerCell.SetState(GridItem.State.normal);
		}
		this.PreviousTrainerCell = (theItem as TrainingScreen_Trainer);
		if (Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed.ContainsKey(this.PreviousTrainerCell.TrainerId) && Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed[this.PreviousTrainerCell.TrainerId].IsTraining)
		{
			Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.training_trainerOccupied, null, false);
		}
		else
		{
			if (comp.GetCompabilityState() == GridItem.State.limited)
			{
				if ((comp.ItemState == CompabilityState.MISMATCH && comp.TrainingState == CompabilityState.COMPATIBLE) || (comp.ItemState == CompabilityState.MISMATCH && comp.TrainingState == CompabilityState.NONE))
				{
					Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_trainerCantTeach_2, new System.Action(this.DeselectItem), null, false, false);
				}
				else if ((comp.ItemState == CompabilityState.COMPATIBLE && comp.TrainingState == CompabilityState.MISMATCH) || (comp.ItemState == CompabilityState.NONE && comp.TrainingState == CompabilityState.MISMATCH))
				{
					Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_trainerCantTeach_3, new System.Action(this.DeselectTraining), null, false, false);
				}
				else if (comp.ItemState == CompabilityState.MISMATCH && comp.TrainingState == CompabilityState.MISMATCH)
				{
					Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_trainerCantTeach_1, new System.Action(this.DeselectItemAndTraining), null, false, false);
				}
			}
			else
			{
				this.selectedTrainerID = new System.Nullable<short>(this.PreviousTrainerCell.TrainerId);
				this.PreviousTrainerCell.SetState(GridItem.State.selected);
				this.barHandler.UpdateStats(this.selectedFighter, this.selectedTraining, this.selectedItemID, this.selectedTrainerID);
				this.UpdateTotalCost();
				this.UpdateTicks();
			}
			this.CheckSelectedTrainerTutorial();
		}
	}

	/// <summary>
	/// Clears the previous fighter's highlight, then refuses a fighter whose AllFighters entry is
	/// training; otherwise that fighter becomes the pick. comp is not consulted here.
	/// </summary>
	private void SelectFighter(GridItem theItem, Compability comp)
	{
		if (this.PreviousFighterCell != null && this.PreviousFighterCell.IsSelected())
		{
			this.PreviousFighterCell.SetSelected(false);
		}
		this.PreviousFighterCell = (theItem as TrainingScreen_Fighter);
		FighterInfo fighterInfo = null;
		fighterInfo = Singleton<GymManager>.Instance.Gym.AllFighters[this.PreviousFighterCell.Fighter.ID];
		if (fighterInfo != null && fighterInfo.IsTraining)
		{
			Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.training_fighterOccupied, null, false);
		}
		else
		{
			if (this.PreviousFighterCell != (theItem as TrainingScreen_Fighter))
			{
				this.PreviousFighterCell = (theItem as TrainingScreen_Fighter);
			}
			this.PreviousFighterCell.SetSelected(true);
			this.selectedFighter = this.PreviousFighterCell.Fighter;
			this.CheckSelectedFighterTutorial();
		}
	}

	/// <summary>
	/// An item whose top entry is in use shows a popup. A limited item opens a confirmation to drop
	/// the conflicting training, trainer or both; on the item tab, the Deselect* callbacks keep
	/// this item through PreviousItemCell. Otherwise the cell's top item becomes the pick.
	/// </summary>
	private void SelectItem(GridItem theItem, Compability comp)
	{
		if (this.PreviousItemCell != null && this.PreviousItemCell.IsSelected())
		{
			this.PreviousItemCell.SetState(GridItem.State.normal);
		}
		this.PreviousItemCell = (theItem as TrainingScreen_Equipment);
		long? topItemID = this.PreviousItemCell.GetTopItemID();
		// In-use is read from Gym.Items here, while CheckItemCompability reads it through
		// GetBoughtItem.
		if (topItemID != null && Singleton<GymManager>.Instance.Gym.Items.ContainsKey(topItemID.Value) && Singleton<GymManager>.Instance.Gym.Items[topItemID.Value].InUse)
		{
			Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.training_itemsOccupied, null, false);
		}
		else if (comp.GetCompabilityState() == GridItem.State.limited)
		{
			if ((comp.TrainingState == CompabilityState.MISMATCH && comp.TrainerState == CompabilityState.COMPATIBLE) || (comp.TrainingState == CompabilityState.MISMATCH && comp.TrainerState == CompabilityState.NONE))
			{
				Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_wrongTraining, new System.Action(this.DeselectTraining), null, false, false);
			}
			else if ((comp.TrainingState == CompabilityState.COMPATIBLE && comp.TrainerState == CompabilityState.MISMATCH) || (comp.TrainingState == CompabilityState.NONE && comp.TrainerState == CompabilityState.MISMATCH))
			{
				Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_itemCantTrain_1, new System.Action(this.DeselectTrainer), null, false, false);
			}
			else if (comp.TrainingState == CompabilityState.MISMATCH && comp.TrainerState == CompabilityState.MISMATCH)
			{
				Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.training_itemCantTrain_2, new System.Action(this.DeselectTrainerAndTraining), null, false, false);
			}
		}
		else
		{
			this.PreviousItemCell = (theItem as TrainingScreen_Equipment);
			this.PreviousItemCell.SetState(GridItem.State.selected);
			this.selectedItemID = this.PreviousItemCell.GetTopItemID();
		}
	}

	/// <summary>
	/// Total time in seconds is the training's minutes plus the trainer's added minutes, times 60.
	/// The item's percentage is then cut off and truncated to int. Example: 30 + 10 minutes gives
	/// 2400 seconds, and a 12.5 percent item removes 300, leaving 2100. Gold comes from the trainer
	/// fee alone, and a zero total leaves the time label blank.
	/// </summary>
	private void UpdateTotalCost()
	{
		int num = 0;
		int num2 = 0;
		if (this.selectedTraining != null)
		{
			num2 += Storage.GetGrid<TrainingTypeGSI>().Get(this.selectedTraining.Value).DurationInMinutes * 60;
		}
		if (this.selectedTrainerID != null)
		{
			num2 += Storage.GetGrid<TrainerGSI>().Get(this.selectedTrainerID.Value).AddDurationInMinutes * 60;
		}
		if (this.selectedItem != null)
		{
			float trainingTimeReduce = Storage.GetGrid<ItemGSI>().Get(this.selectedItem.ID).TrainingTimeReduce;
			num2 -= (int)((float)num2 * (trainingTimeReduce / 100f));
		}
		if (num2 != 0)
		{
			this.totalTimeLabel.text = Util.IntToTimeString(num2, 2);
		}
		else
		{
			this.totalTimeLabel.text = string.Empty;
		}
		if (this.selectedTrainerID != null)
		{
			TrainerGRSI trainerGRSI = Storage.GetGrid<TrainerGSI>().Get(this.selectedTrainerID.Value);
			num += trainerGRSI.GetGold(trainerGRSI.TrainingFee);
		}
		// Shows 0 when no trainer is picked.
		this.totalGold.text = num + string.Empty;
		this.priceTable.Reposition();
	}

	/// <summary>
	/// Given to fighter, trainer and item cells as their refresh callback. The caller's pick is set
	/// or cleared by selectActive, then the current tab is rebuilt with _refresh, so TabSelected's
	/// same-tab guard does not skip it. With no caller it only redraws, which is how the Deselect*
	/// methods apply their changes.
	/// </summary>
	public void RefreshTrainingScreen(TrainingScreenElement caller = null, bool selectActive = true)
	{
		if (caller != null)
		{
			if (caller is TrainingScreen_Fighter)
			{
				TrainingScreen_Fighter trainingScreen_Fighter = caller as TrainingScreen_Fighter;
				this.selectedFighter = ((!selectActive) ? null : trainingScreen_Fighter.Fighter);
			}
			else if (caller is TrainingScreen_Trainer)
			{
				TrainingScreen_Trainer trainingScreen_Trainer = caller as TrainingScreen_Trainer;
				if (selectActive)
				{
					this.selectedTrainerID = new System.Nullable<short>(trainingScreen_Trainer.TrainerId);
				}
				else
				{
					this.selectedTrainerID = null;
				}
			}
			else if (caller is TrainingScreen_Equipment)
			{
				TrainingScreen_Equipment trainingScreen_Equipment = caller as TrainingScreen_Equipment;
				if (selectActive)
				{
					this.selectedItemID = trainingScreen_Equipment.GetTopItemID();
				}
				else
				{
					this.selectedItemID = null;
				}
			}
		}
		this.TabSelected((int)this.CurrentPressedTab, true);
		this.WobbleTrainButton(this.ShouldTrainButtonWobble());
		this.WobbleTabs(!this.ShouldElementsWobble());
		this.ElementsGrid.enabled = true;
		this.barHandler.UpdateStats(this.selectedFighter, this.selectedTraining, this.selectedItemID, this.selectedTrainerID);
		this.UpdateTicks();
	}

	/// <summary>
	/// Each Deselect* method is a confirmation callback from a limited-cell popup. It keeps the
	/// value just pressed, read from the matching Previous*Cell, clears the conflicting picks and
	/// redraws; the Previous*Cell it reads must still be set.
	/// </summary>
	private void DeselectTrainerAndTraining()
	{
		this.selectedItemID = this.PreviousItemCell.GetTopItemID();
		this.selectedTrainerID = null;
		this.selectedTraining = null;
		this.RefreshTrainingScreen(null, true);
	}

	private void DeselectItemAndTraining()
	{
		this.selectedTrainerID = new System.Nullable<short>(this.PreviousTrainerCell.TrainerId);
		this.selectedItemID = null;
		this.selectedTraining = null;
		this.RefreshTrainingScreen(null, true);
	}

	private void DeselectItemAndTrainer()
	{
		this.selectedTraining = new System.Nullable<byte>(this.PreviousTrainingCell.GetValueId());
		this.selectedItemID = null;
		this.selectedTrainerID = null;
		this.RefreshTrainingScreen(null, true);
	}

	/// <summary>
	/// Reached from the item tab, keeping the pressed item, or from the training tab, keeping the
	/// pressed training.
	/// </summary>
	private void DeselectTrainer()
	{
		if (this.CurrentPressedTab == TrainingTabsEnum.ITEM)
		{
			this.selectedItemID = this.PreviousItemCell.GetTopItemID();
		}
		else
		{
			this.selectedTraining = new System.Nullable<byte>(this.PreviousTrainingCell.GetValueId());
		}
		this.selectedTrainerID = null;
		this.RefreshTrainingScreen(null, true);
	}

	/// <summary>
	/// Reached from the trainer tab, keeping the pressed trainer, or from the training tab, keeping
	/// the pressed training.
	/// </summary>
	private void DeselectItem()
	{
		if (this.CurrentPressedTab == TrainingTabsEnum.TRAINER)
		{
			this.selectedTrainerID = new System.Nullable<short>(this.PreviousTrainerCell.TrainerId);
		}
		else
		{
			this.selectedTraining = new System.Nullable<byte>(this.PreviousTrainingCell.GetValueId());
		}
		this.selectedItemID = null;
		this.RefreshTrainingScreen(null, true);
	}

	/// <summary>
	/// Reached from the trainer tab or the item tab, keeping that tab's pressed pick while dropping
	/// the training.
	/// </summary>
	private void DeselectTraining()
	{
		if (this.CurrentPressedTab == TrainingTabsEnum.TRAINER)
		{
			this.selectedTrainerID = new System.Nullable<short>(this.PreviousTrainerCell.TrainerId);
		}
		else
		{
			this.selectedItemID = this.PreviousItemCell.GetTopItemID();
		}
		this.selectedTraining = null;
		this.RefreshTrainingScreen(null, true);
	}

	/// <summary>
	/// Tab indices 0 to 3 hold fighter, training, trainer and item, and each tick shows whether
	/// that pick is set. The float values only stand for HasValue.
	/// </summary>
	private void UpdateTicks()
	{
		this.TrainingTabs.GetTabs()[0].TickActive(this.selectedFighter != null);
		TabElement tabElement = this.TrainingTabs.GetTabs()[1];
		float num = (!this.selectedTraining.HasValue) ? 0f : 1f;
		tabElement.TickActive(num == 1f);
		TabElement tabElement2 = this.TrainingTabs.GetTabs()[2];
		float num2 = (!this.selectedTrainerID.HasValue) ? 0f : 1f;
		tabElement2.TickActive(num2 == 1f);
		this.TrainingTabs.GetTabs()[3].TickActive(this.selectedItem != null);
	}

	/// <summary>
	/// _tabs keys are the tabs that GetMissingComponents reported. If the current tab already has a
	/// pick, all of them flash; otherwise only the current tab flashes.
	/// </summary>
	private void FlashMissingTabs(Dictionary<TrainingTabsEnum, string> _tabs)
	{
		List<TrainingTabsEnum> list = new List<TrainingTabsEnum>();
		if (this.CurrentTabHasSelection())
		{
			foreach (KeyValuePair<TrainingTabsEnum, string> current in _tabs)
			{
				list.Add(current.Key);
			}
		}
		else
		{
			list.Add(this.CurrentPressedTab);
		}
		this.TrainingTabs.FlashTabs(list);
	}

	private bool CurrentTabHasSelection()
	{
		switch (this.CurrentPressedTab)
		{
		case TrainingTabsEnum.FIGHTER:
			return this.selectedFighter != null;
		case TrainingTabsEnum.TRAINING:
			return this.selectedTraining.HasValue;
		case TrainingTabsEnum.TRAINER:
			return this.selectedTrainerID.HasValue;
		case TrainingTabsEnum.ITEM:
			return this.selectedItem != null;
		default:
			return false;
		}
	}
	#endregion

	#region ButtonHandling
	/// <summary>
	/// In navigation mode the button only shows a hint until ActivateTrainTutorial arms its
	/// callback. Missing picks are listed in a popup, one dash line each, and the tabs flash when
	/// it closes. A setup where barHandler reports no gain is refused. Otherwise the button is
	/// disabled while the request runs and re-enabled only on error. Success sends analytics, fires
	/// the train tutorial step once, starts the item's training and returns to the main screen.
	/// </summary>
	public void OnTrainClicked()
	{
		if (this.ShowingNavigation && this.onCompleteTrainTutorialAction == null)
		{
			this.ShowMessageBob(ScriptLocalization.Game_Navigation.finishStep);
			return;
		}
		Dictionary<TrainingTabsEnum, string> missingComponents = TS_Guru.GetMissingComponents(this.selectedFighter, this.selectedTrainerID, this.selectedItem, this.selectedTraining);
		if (missingComponents.Count > 0)
		{
			string text = ScriptLocalization.Screens_Popup.needToSelectMore + "\n";
			using (Dictionary<TrainingTabsEnum, string>.Enumerator enumerator = missingComponents.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<TrainingTabsEnum, string> current = enumerator.Current;
					text = text + "\n-" + current.Value;
				}
			}
			Singleton<PopupSystem>.Instance.ShowMessagePopup(text, delegate
			{
				this.FlashMissingTabs(missingComponents);
			}, false);
			return;
		}
		if (!this.barHandler.WillGainSomething())
		{
			Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.training_trainerNotEnoughSkills, null, false);
			return;
		}
		this.barHandler.ToggleTrainButton(false);
		StartTrainingOperation op = CustomNetwork.Operations.StartTrainingOp;
		OperationResponseHandler<StartTrainingResponse> onOpResponse = delegate(StartTrainingResponse response)
		{
			this.SendTrainingAnalytics();
			if (this.onCompleteTrainTutorialAction != null)
			{
				this.onCompleteTrainTutorialAction();
				this.onCompleteTrainTutorialAction = null;
			}
			this.selectedItem.StartTraining();
			Singleton<ScreensManager>.Instance.OpenMainScreen(null, true);
		};
		// The .Value and member reads here need all four picks set.
		long id = this.selectedFighter.ID;
		System.Nullable<byte> nullable = this.selectedTraining;
		byte trainingType = nullable.Value;
		// The request carries the bought ID, not the item ID used for grid lookups.
		long boughtItemID = this.selectedItem.BoughtID;
		System.Nullable<short> nullable2 = this.selectedTrainerID;
		op.SendRequest(onOpResponse, new StartTrainingRequest(id, trainingType, boughtItemID, nullable2.Value), delegate(short errorCode)
		{
			OperationErrorHandler.SimpleMessageShowPopup(errorCode, null, 0f);
			this.barHandler.ToggleTrainButton(true);
		}, null);
	}
	#endregion

	/// <summary>
	/// The cross-panel title is set before the base refresh.
	/// </summary>
	public override void RefreshScreen()
	{
		NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.training, true, null);
		base.RefreshScreen();
	}

	/// <summary>
	/// Only in navigation mode: blocking stops OnItemPressed and scrolling, and unblocking allows
	/// both again. Outside navigation the call changes nothing.
	/// </summary>
	private void SetElementsBlockState(bool theState)
	{
		if (this.ShowingNavigation)
		{
			this.tutoriaBlockSelect = theState;
			this.ElementsScroll.enabled = !theState;
		}
	}

	/// <summary>
	/// First tutorial step: highlights tab index 0. onComplete fires from
	/// CheckSelectedFighterTutorial when a fighter is picked.
	/// </summary>
	public void ActivateSelectFighterTutorial(Action onComplete)
	{
		this.TrainingTabs.SetSelectedTabTutorial(0, null, new Action(this.ShowTabMessageBob), false);
		this.onSelectFighterAction = onComplete;
	}

	/// <summary>
	/// Second step: highlights tab index 2 with a delegate that runs onComplete and removes that
	/// tab's tutorial. The callback field is not cleared afterwards, so ShowTabMessageBob keeps
	/// treating this step as armed.
	/// </summary>
	public void ActivateCompleteFighter(Action onComplete)
	{
		this.HideNavigations(false);
		this.onSelectFighterAction = null;
		this.onCompleteFighterTutorialAction = onComplete;
		this.TrainingTabs.SetSelectedTabTutorial(2, delegate
		{
			if (this.onCompleteFighterTutorialAction != null)
			{
				this.onCompleteFighterTutorialAction();
			}
			this.TrainingTabs.UnSetSelectedTabTutorial(2, false);
		}, new Action(this.ShowTabMessageBob), true);
	}

	/// <summary>
	/// Fires the select-fighter step once, ticks the fighter tab and blocks further picks until a
	/// later step unblocks them.
	/// </summary>
	private void CheckSelectedFighterTutorial()
	{
		if (this.onSelectFighterAction != null)
		{
			if (this.onSelectFighterAction != null)
			{
				this.onSelectFighterAction();
			}
			this.TrainingTabs.GetTabs()[0].TickActive(true);
			this.onSelectFighterAction = null;
			this.SetElementsBlockState(true);
		}
	}

	/// <summary>
	/// index must be a valid position in GenericCellsList, which holds trainer cells only while the
	/// trainer tab is open. The UICenterOnChild is added once and reused. Scrolling is then
	/// disabled, and the trainer is selected with a new Compability instead of the cell's own.
	/// </summary>
	public void TutorialAutoSelectTrainer(int index, bool centerOn)
	{
		if (this.centerer == null)
		{
			this.centerer = this.ElementsScroll.GetOrAddComponent<UICenterOnChild>();
		}
		if (centerOn)
		{
			this.centerer.enabled = true;
			this.centerer.SetScrollView(this.ElementsScroll);
			this.centerer.CenterOn(this.GenericCellsList[index].transform);
		}
		else if (this.centerer != null)
		{
			this.centerer.enabled = false;
		}
		this.ElementsScroll.enabled = false;
		this.SelectTrainer(this.GenericCellsList[index], new Compability());
	}

	/// <summary>
	/// Unblocks picks for the training step but keeps scrolling off.
	/// </summary>
	public void ActivateSelectTrainingTutorial(Action onComplete)
	{
		this.onSelectTrainingTutorialAction = onComplete;
		this.SetElementsBlockState(false);
		this.ElementsScroll.enabled = false;
	}

	/// <summary>
	/// Step for leaving through tab index 3; its callback clears itself after one run.
	/// </summary>
	public void ActivateCompleteTrainingTutorial(Action onComplete)
	{
		this.HideNavigations(false);
		this.onCompleteTrainingTutorialAction = onComplete;
		this.TrainingTabs.SetSelectedTabTutorial(3, delegate
		{
			if (this.onCompleteTrainingTutorialAction != null)
			{
				this.onCompleteTrainingTutorialAction();
				this.TrainingTabs.UnSetSelectedTabTutorial(3, false);
				this.onCompleteTrainingTutorialAction = null;
			}
		}, new Action(this.ShowTabMessageBob), true);
	}

	/// <summary>
	/// Only cells in the normal or selected state get a tutorial highlight.
	/// </summary>
	private void CustomHighlightElement()
	{
		if (this.ShowingNavigation)
		{
			this.GenericCellsList.ForEach(delegate (TrainingScreenElement c)
			{
				if (c.GetCurrentState() == GridItem.State.normal || c.GetCurrentState() == GridItem.State.selected)
				{
					this.AddHighlight(c);
				}
			});
		}
	}

	/// <summary>
	/// Called from the training branch of OnItemPressed in navigation mode. It fires its step once,
	/// ticks tab index 1 and blocks picks.
	/// </summary>
	private void CheckSelectedTrainingTutorial()
	{
		if (this.onSelectTrainingTutorialAction != null)
		{
			this.onSelectTrainingTutorialAction();
			this.onSelectTrainingTutorialAction = null;
		}
		this.TrainingTabs.GetTabs()[1].TickActive(true);
		this.SetElementsBlockState(true);
	}

	/// <summary>
	/// Also reached from SelectTrainer outside navigation, where blocking changes nothing. It also
	/// stops the centering that TutorialAutoSelectTrainer turned on.
	/// </summary>
	private void CheckSelectedTrainerTutorial()
	{
		if (this.onSelectTrainerTutorialAction != null)
		{
			this.onSelectTrainerTutorialAction();
			this.onSelectTrainerTutorialAction = null;
		}
		this.TrainingTabs.GetTabs()[2].TickActive(true);
		this.SetElementsBlockState(true);
		if (this.centerer != null)
		{
			this.centerer.enabled = false;
		}
	}

	public void ShowHelp()
	{
		this.helpPanel.SetActive(true);
	}

	public void HideHelp()
	{
		this.helpPanel.SetActive(false);
	}

	/// <summary>
	/// Arming onCompleteTrainTutorialAction is what lets OnTrainClicked proceed in navigation mode.
	/// The train button is highlighted and enabled only if a trainer is already picked.
	/// </summary>
	public void ActivateTrainTutorial(Action onComplete)
	{
		this.onCompleteTrainTutorialAction = onComplete;
		if (this.selectedTrainerID != null)
		{
			this.AddNavigationHighlight(base.GetComponent<TS_BarHandler>().TrainButton.GetComponent<UIWidget>(), false);
			base.GetComponent<TS_BarHandler>().ToggleTrainButton(true);
		}
	}

	public void ActivateSelectTrainerTutorial(Action onComplete)
	{
		this.onSelectTrainerTutorialAction = onComplete;
		this.SetElementsBlockState(false);
	}

	/// <summary>
	/// Trainer step through tab index 4. Unlike the training step, this callback is not cleared
	/// after it runs, and scrolling is turned off.
	/// </summary>
	public void ActivateCompleteTrainerTutorial(Action onComplete)
	{
		this.HideNavigations(false);
		this.onCompleteTrainerTutorialAction = onComplete;
		this.TrainingTabs.SetSelectedTabTutorial(4, delegate
		{
			if (this.onCompleteTrainerTutorialAction != null)
			{
				this.onCompleteTrainerTutorialAction();
				this.TrainingTabs.UnSetSelectedTabTutorial(4, false);
			}
		}, new Action(this.ShowTabMessageBob), true);
		this.ElementsScroll.enabled = false;
	}

	/// <summary>
	/// The base always receives false for shouldHighlight; this screen adds its own cell highlights
	/// through CustomHighlightElement. The tutorial starts now only if init has finished.
	/// </summary>
	public override void ShowNavigation(MMAScreen_Type nextScreenType, Common.Enums.QuestAction questAction, short[] ids, bool shouldHighlight = true)
	{
		this.isNavigationShowed = true;
		base.ShowNavigation(nextScreenType, questAction, ids, false);
		this.TryToActivateNavigation();
	}

	/// <summary>
	/// Resetting CurrentPressedTab defeats the same-tab guard, so TabSelected(1) always rebuilds.
	/// The nested delegates run the steps in order: pick a fighter, leave via tab 2, pick a
	/// training, leave via tab 3, pick a trainer, leave via tab 4, press train, then mark the
	/// navigation quest complete.
	/// </summary>
	private void TryToActivateNavigation()
	{
		if (!this.isNavigationShowed || !this.isInitComplete)
		{
			return;
		}
		this.CurrentPressedTab = TrainingTabsEnum.NOT_DEFINED;
		this.TabSelected(1);
		this.ActivateSelectFighterTutorial(delegate
		{
			this.ActivateCompleteFighter(delegate
			{
				this.ActivateSelectTrainingTutorial(delegate
				{
					this.ActivateCompleteTrainingTutorial(delegate
					{
						this.ActivateSelectTrainerTutorial(delegate
						{
							this.ActivateCompleteTrainerTutorial(delegate
							{
								this.ActivateTrainTutorial(delegate
								{
									Singleton<NavigationQuestsManager>.Instance.MarkCompleted(this, false);
								});
							});
						});
					});
				});
			});
		});
	}

	private void AddHighlight(TrainingScreenElement element)
	{
		TutorialHighlight tutorialHighlight = this.AddNavigationHighlight(element.GetComponent<UIWidget>(), false);
		tutorialHighlight.GetComponent<UIPanel>().depth = 3;
	}
	
	/// <summary>
	/// Shows the tab hint only while one of the leave-tab step callbacks is set.
	/// </summary>
	private void ShowTabMessageBob()
	{
		if (this.onCompleteFighterTutorialAction != null || this.onCompleteTrainingTutorialAction != null || this.onCompleteTrainerTutorialAction != null)
		{
			this.ShowMessageBob(ScriptLocalization.Game_Navigation.selectTab);
		}
	}

	/// <summary>
	/// The data object is made once with a fixed position; later calls only change its text.
	/// </summary>
	private void ShowMessageBob(string messageText)
	{
		if (this.bobData == null)
		{
			this.bobData = new TutorialStepData(messageText, new Vector2(0f, -400f), 2f);
		}
		else
		{
			this.bobData.UpdateText(messageText);
		}
		Singleton<TutorialManager>.Instance.MessagePopup.SetData(this.bobData, null);
	}

	/// <summary>
	/// IDs are sent as floats under fixed keys for the TrainingStart event. The nullable training
	/// and trainer are boxed before Convert.ToSingle, which turns a null into 0.
	/// </summary>
	private void SendTrainingAnalytics()
	{
		Log.i("[TrainingFighterScreen] OnTrainClicked SendRequest -> succeded", new object[0]);
		Dictionary<string, float> dictionary = new Dictionary<string, float>();
		dictionary.Add("Fighter", Convert.ToSingle(this.selectedFighter.ID));
		dictionary.Add("Training type", Convert.ToSingle(this.selectedTraining));
		dictionary.Add("Item", Convert.ToSingle(this.selectedItem.ID));
		dictionary.Add("Trainer", Convert.ToSingle(this.selectedTrainerID));
		Dictionary<string, float> eventData = dictionary;
		AnalyticsAggregator.RegisterCustomEvent("TrainingStart", eventData);
	}
}
