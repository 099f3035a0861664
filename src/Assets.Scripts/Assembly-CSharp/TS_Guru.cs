/*
 * Answers which trainers, gym items and training types can be combined for a training session.
 * Each check compares the training-type id lists stored in the static data grids for trainers and
 * items. Depending on the method, trainers that are training and items in use are skipped. Trainer
 * lookups use the gym's hired trainers, while item lookups use either the items placed in the
 * current gym design or every bought item. GetMissingComponents lists which of the four selections
 * is still empty, each with a localized label.
 */
using Assets.Scripts.Helper;
using Assets.Scripts.User;
using Common.Models.StorageModels.GridStorageItems;
using System;
using System.Collections.Generic;
using Obravel.Storage;
using System.Linq;

static public class TS_Guru {

	#region Selections Data List Methods
	static public IEnumerable<string> ListOfCompatibleTrainings(short? trainer, GymBoughtItem _gbi) {
		// Returns an empty list, not null, when a selection is missing or the item is busy.
		if (_gbi == null || trainer == null || _gbi.InUse) {
			return new List<string>();
		}

		IEnumerable<byte> itemTypeIds = Storage.GetGrid<ItemGSI>().Get(_gbi.ID).TrainingTypeIds;
		IEnumerable<byte> idClashes;
		IEnumerable<byte> trainingTypeTrainerIds = Storage.GetGrid<TrainerGSI>().Get(trainer.Value).TrainingTypeIds;
		// Keeps only the types both sides support: trainer ids {1,3,5} and item ids {3,4} leave
		// type 3.
		idClashes = trainingTypeTrainerIds.Intersect(itemTypeIds);

		// The query is deferred, so the grid is read when the caller enumerates the result, and
		// names come out in grid order.
		return Storage.GetGrid<TrainingTypeGSI>().EnumerableValues.Where(tt => idClashes.Contains(tt.Key)).Select(tt => tt.Value.Name);

	}

	static public List<string> ListOfCompatibleTrainers(byte? _ttd) {
		// _ttd must have a value, because reading Value on an empty nullable throws
		// InvalidOperationException.
		string name = Storage.GetGrid<TrainingTypeGSI>().Get(_ttd.Value).Name;
		List<string> theList = new List<string>();
		foreach (KeyValuePair<short, Assets.Scripts.UserData.TrainerGRSIDetailed> tr in Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed) {
			if (tr.Value.IsTraining)
				continue;
			List<Assets.Scripts.Helper.TrainingTypeData> tempListOfTypes = TrainerHelper.GetTrainingTypes(tr.Value.trainerGRSI);
			for (int i = 0; i < tempListOfTypes.Count; i++) {
				// Types are compared by name, not id, and the trainer is added once for each
				// matching type.
				if (tempListOfTypes[i].Name.Equals(name)) {
					theList.Add(tr.Value.trainerGRSI.Name);
				}
			}
		}
		return theList;
	}

	static public List<string> ListOfCompatibleItems(byte? _ttd) {
		// Unlike the trainer list, a null type gives null here rather than an empty list.
		if (_ttd == null)
			return null;

		List<string> theList = new List<string>();
		foreach (long key in Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym) {
			GymBoughtItem item = Singleton<GymManager>.Instance.Gym.GetBoughtItem(key);
			if (item == null)
				continue;
			if (item.AllowedTrainingTypes.FindIndex(p => p == _ttd.Value) >= 0) {
				if (item.InUse)
					continue;
				theList.Add(item.DisplayName);
			}
		}
		return theList;
	}
	#endregion

	#region He can teach data check
	static public bool CanTrainerTeach(short? _t, byte? _ttd) {
		// A trainer with any time left until it finishes counts as busy.
		if (_t == null || Singleton<TrainingHelper>.Instance.GetTimeToTrainerFinish(_t.Value) > 0) {
			return false;			// We are dealing with null objects of Type; Or Trainer trains
		}
		byte[] temp = Storage.GetGrid<TrainerGSI>().Get(_t.Value).TrainingTypeIds;
		foreach (byte i in temp) {
			// The comparison is lifted to int?, so a null _ttd never matches and the method
			// returns false.
			if (i == (int?)_ttd) {
				return true;
			}
		}
		return false;
	}

	static public bool CanAnyTrainerTeach(byte? _ttd, bool takeAllTrainers = false) {
		foreach (KeyValuePair<short, Assets.Scripts.UserData.TrainerGRSIDetailed> tr in Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed) {
			// Setting takeAllTrainers to true also counts trainers that are training now.
			if (tr.Value.IsTraining && !takeAllTrainers)
				continue;

			byte[] temp = Storage.GetGrid<TrainerGSI>().Get(tr.Value.id).TrainingTypeIds;

			foreach (byte i in temp) {
				if (i == (int?)_ttd) {
					return true;
				}
			}
		}
		return false;
	}
	#endregion

	#region Item Related Methods
	static public bool CanItemTeach(GymBoughtItem _i, byte? _type) {
		if (_i == null || _i.InUse) {
			return false;           // We are dealing with null objects of Type; Or Item is being used
		}
		byte[] temp = Storage.GetGrid<ItemGSI>().Get(_i.ID).TrainingTypeIds;
		foreach (byte i in temp) {
			if (i == (int?)_type) {
				return true;
			}
		}
		return false;
	}

	static public bool CanAnyItemTeachInGym(byte? _ttd) {
		foreach (long id in Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym) {
			// Ids with no bought item, and items in use, are skipped.
			GymBoughtItem item = Singleton<GymManager>.Instance.Gym.GetBoughtItem(id);
			if (item != null && !item.InUse) {
				byte[] temp = Storage.GetGrid<ItemGSI>().Get(item.ID).TrainingTypeIds;
				foreach (byte type in temp) {
					if (type == (int?)_ttd) {
						return true;
					}
				}
			}
		}
		return false;
	}

	static public bool CanAnyItemTeach(byte? _ttd) {
		// Unlike CanAnyItemTeachInGym, this scans every bought item, including items in use and
		// items not placed in the current design.
		foreach (KeyValuePair<long, GymBoughtItem> gbi in Singleton<GymManager>.Instance.Gym.Items) {
			byte[] temp = Storage.GetGrid<ItemGSI>().Get(gbi.Value.ID).TrainingTypeIds;
			foreach (byte i in temp) {
				if (i == (int?)_ttd) {
					return true;
				}
			}
		}
		return false;
	}
	#endregion

	#region Missing Component methods
	/// <summary>
	/// The keys are exactly the selections that are null or empty; an empty dictionary means all
	/// four are chosen.
	/// </summary>
	static public Dictionary<TrainingTabsEnum, string> GetMissingComponents(FighterInfo fighter, short? selecterTrainer, GymBoughtItem selectedItem, byte? selectedtraining) {
		Dictionary<TrainingTabsEnum, string> dic = new Dictionary<TrainingTabsEnum, string>();
		if (fighter == null) {
			dic.Add(TrainingTabsEnum.FIGHTER, I2.Loc.ScriptLocalization.Game_Training.fighter);
		}
		if (!selecterTrainer.HasValue) {
			dic.Add(TrainingTabsEnum.TRAINER, I2.Loc.ScriptLocalization.Game_Training.trainer);
		}
		if (selectedItem == null) {
			dic.Add(TrainingTabsEnum.ITEM, I2.Loc.ScriptLocalization.Game_Training.item);
		}
		if (!selectedtraining.HasValue) {
			dic.Add(TrainingTabsEnum.TRAINING, I2.Loc.ScriptLocalization.Screens_Titles.training);
		}
		return dic;
	}
	#endregion

}
