/*
 * Grid entry for a group of bought gym items of the same kind, shown as one tile with a free/total
 * copy counter. Init takes the item IDs, shows the first item's name, tier stars and training-time
 * reduction, and wires the status widget to that first item. SortByCoolDown reorders the list
 * before clicks and checks, so Items[0] is then an unblocked, unused copy whenever one exists. A
 * click goes to the click callback when a copy is free and nothing is finished; otherwise it
 * offers an early finish or shows the completed training.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

using I2.Loc;

using Assets.Scripts.Helper;

using Common.Helpers;
using TrainingHelper = Assets.Scripts.Helper.TrainingHelper;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;

using Obravel.Storage;

public class TrainingScreen_Equipment : TrainingScreenElement {

	[SerializeField]
	private GameObject starAnchor;
	[SerializeField]
	private UILabel copyLabel;

	public List<long> Items {get; private set;}
	public int reductionPercent;

	/// <summary>
	/// theItems must be non-empty, since its first ID supplies the name, the reduction and the
	/// status widget.
	/// </summary>
	public void Init(List<long> theItems, Action<GridItem> clickCallback, Action<TrainingScreenElement, bool> resetCallback, Texture2D _icon, byte? selectedTraining, short? selectedTrainer){
		Items = new List<long>();
		originalGlow = glow.color;
		portrait.mainTexture = _icon;
		SetClickAction(clickCallback);
		SetResetAction(resetCallback);
		GymBoughtItem myGymBoughtItem = Singleton<GymManager>.Instance.Gym.GetBoughtItem(theItems[0]);
		nameLabel.text = myGymBoughtItem.DisplayName;
		Items = theItems;
		reductionPercent = Storage.GetGrid<ItemGSI>().Get(myGymBoughtItem.ID).TrainingTimeReduce;
		// Total in seconds from the selected training and trainer: 30 minutes plus 10 minutes
		// gives 2400 s, and a 25% reduction subtracts 600, showing 1800 s. With nothing selected
		// the duration stays 0 and the label shows the bare percentage instead.
		int duration = 0;
		if(selectedTraining != null){
			duration += Storage.GetGrid<TrainingTypeGSI>().Get((byte)selectedTraining).DurationInMinutes * 60;
		}
		if(selectedTrainer != null){
			duration += Storage.GetGrid<TrainerGSI>().Get((short)selectedTrainer).AddDurationInMinutes * 60;
		}
		if(duration > 1){
			duration -= (int)(duration * (reductionPercent / 100f));
			timeCost.text = Util.IntToTimeString(duration, 2);
		} else {
			timeCost.text = string.Format("{0}%", reductionPercent);
		}
		ScreenElementsHelper.GetStarsObject(myGymBoughtItem.Tier, starAnchor, true, 1f, false);
		myValueName = myGymBoughtItem.DisplayName;
		SortByCoolDown();
		UpdateCopies();
		GetComponent<ItemStatusUpdateWidget>().Init(Items[0]);
		GetComponent<ItemStatusUpdateWidget>().AttachActivityListener(TrainingRepeated);
	}

	public override void OnGridElementClicked ()
	{
		SortByCoolDown();
		// The entry is selectable only if at least one copy is free and the top copy has no
		// finished training waiting.
		if(GetTopFreeItem() != null && !SomethingToCollect()){
			if(OnClickAction != null){
				OnClickAction((GridItem)this);
			}
		} else {
			TrainingHelper.TimingModel myTraining = Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.ITEM, Items[0]);
			// A default TimingModel means no training is tracked for the top copy, so the click
			// then does nothing.
			if(!myTraining.Equals(default(TrainingHelper.TimingModel)) && myTraining.trainingDto != null){
				if(Singleton<TrainingHelper>.Instance.GetTimeToItemFinish(Items[0]) > 0){
					Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_occupiedTraining, ConfirmEarlyFinish, cost: TrainingCollectingFunctions.CalculateItemInterruptCost(Items[0]), onCancel: null);
				} else {
					TrainingCollectingFunctions.ShowCompletedTraining(myTraining, EarlyRecoverCallback);
				}
			}
		}
	}

	protected override bool SomethingToCollect ()
	{
		// Only the top copy is checked, which is why callers sort the list beforehand.
		return (Singleton<GymManager>.Instance.Gym.GetBoughtItem(Items[0]).InUse && Singleton<TrainingHelper>.Instance.GetTimeToItemFinish(Items[0]) <= 0);
	}

	private void ConfirmEarlyFinish(){
		SortByCoolDown();
		TrainingHelper.TimingModel myTraining = Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.ITEM, Items[0]);
		TrainingCollectingFunctions.EarlyRecoverFighter(Singleton<GymManager>.Instance.Gym.AllFighters[myTraining.trainingDto.FighterId], EarlyRecoverCallback);
	}

	public long? GetTopItemID(){
		if(Items.Count == 0){
			return null;
		}
		return Items[0];
	}

	/// <summary>
	/// Returns the first copy not in use in the current list order, or null when every copy is
	/// busy.
	/// </summary>
	private long? GetTopFreeItem(){
		foreach(long id in Items){
			if(!Singleton<GymManager>.Instance.Gym.GetBoughtItem(id).InUse){
				return id;
			}
		}
		return null;
	}

	public void SortByCoolDown(){
		if(Items.Count > 1){
			// Each ID must resolve to a distinct GymBoughtItem, because Dictionary.Add throws on a
			// repeated key.
			Dictionary<GymBoughtItem, int> times = new Dictionary<GymBoughtItem, int>();
			foreach(long itemID in Items){
				times.Add(Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemID), Singleton<TrainingHelper>.Instance.GetTimeToItemFinish(itemID));
			}
			List<KeyValuePair<GymBoughtItem, int>> myList = times.ToList();
			myList.Sort((a, b) => {
				return ItemSorting(a, b);
			});
			Items = new List<long>();
			foreach(KeyValuePair<GymBoughtItem, int> next in myList){
				Items.Add(next.Key.BoughtID);
			}
		}
	}

	/// <summary>
	/// First: blocked or not, available
	/// Second: use state, available
	/// Third: time remain to available
	/// </summary>
	/// <returns>less then 0 = a before b </returns>
	/// <param name="aComp">A comp.</param>
	/// <param name="bComp">B comp.</param>
	private int ItemSorting(KeyValuePair<GymBoughtItem, int> aComp, KeyValuePair<GymBoughtItem, int> bComp){
		// Order: unblocked before blocked (false sorts before true), then not in use before in
		// use, then longer remaining time first because b is compared with a. Two busy unblocked
		// copies with 120 s and 30 s left end up as 120 s, then 30 s.
		int sort = 0;
		bool isBlocked = aComp.Key.GymSceneItem.IsBlocked();
		sort = isBlocked.CompareTo(bComp.Key.GymSceneItem.IsBlocked());
		if(sort == 0){//use state, available
			sort = aComp.Key.InUse.CompareTo(bComp.Key.InUse);
		}
		if(sort == 0){//time remain, available
			sort = bComp.Value.CompareTo(aComp.Value);
		}
		return sort;
	}

	public void UpdateCopies(){
		if(Items.Count > 1){
			// Counts the copies not in use: three copies with one in use show "2/3"; a single copy
			// shows no counter.
			int active = Items.Count;
			foreach(long next in Items){
				if(Singleton<GymManager>.Instance.Gym.GetBoughtItem(next).InUse){
					--active;
				}
			}
			copyLabel.text = active + "/" + Items.Count;
		} else {
			copyLabel.text = string.Empty;
		}
	}

	public bool IsDuplicate(ItemGRSI _i){
		// Compares against the top copy by display name and tier; Items must be non-empty, since
		// casting a null ID to long throws.
		GymBoughtItem item = Singleton<GymManager>.Instance.Gym.GetBoughtItem((long)GetTopItemID());
		if(_i.DisplayName.Equals(item.DisplayName) && _i.Tier == item.Tier){
			return true;
		}
		return false;
	}

	public int CompareTo(TrainingScreen_Equipment other){
		// Entries with something to collect come first, then a lower compatibility state, then a
		// larger time reduction.
		int sortVal = other.SomethingToCollect().CompareTo(SomethingToCollect());
		if(sortVal != 0){
			return sortVal;
		}
		if(tabs.GetMyCompabilityItem().GetCompabilityState() > other.tabs.GetMyCompabilityItem().GetCompabilityState()){
			return 1;
		} else if(tabs.GetMyCompabilityItem().GetCompabilityState() < other.tabs.GetMyCompabilityItem().GetCompabilityState()){
			return -1;
		}
		if(reductionPercent < other.reductionPercent){
			return 1;
		} else if(reductionPercent > other.reductionPercent){
			return -1;
		}
		return 0;
	}


}
