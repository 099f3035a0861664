/*
 * Keeps client-side timing for active gym trainings, indexing each one three ways (by fighter id,
 * gym item id and trainer id) so any participant can reach the same TimingModel.
 * AddOrUpdateTraining fills all three caches together from a TrainingDTO, computing the end time
 * from storage grids and the gym's item. A LateUpdate tick, run about once per second, scans the
 * item cache and marks finished gym items as collectable. DeleteTraining removes an entry from all
 * three caches, then FinishTraining releases the fighter, item and trainer, shows the completion
 * popup and refreshes screens, and TrainingUpdated subscribers are notified last.
 */
using System;
using System.Collections.Generic;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using UnityEngine;
using Obravel.Common;
using Obravel.Logger;
using Obravel.Storage;

namespace Assets.Scripts.Helper
{
	public class TrainingHelper : Singleton<TrainingHelper>
	{
		public delegate void TrainingUpdatedEventHandler();

		private float time;
		private GymType currentGym;

		public event TrainingUpdatedEventHandler TrainingUpdated;

		/// <summary>
		/// On first read with nothing assigned, this searches the scene for a GymType; it stays
		/// null if none exists, which UpdateTimingModel checks for.
		/// </summary>
		public GymType CurrentGym
		{
			get
			{
				if (this.currentGym == null)
				{
					this.currentGym = FindObjectOfType<GymType>();
				}

				return this.currentGym;
			}
			set
			{
				this.currentGym = value;
			}
		}

		/// <summary>
		/// A struct, so a value read from a cache is a copy and changes to it only take effect once
		/// written back; the same value is stored under all three keys.
		/// </summary>
		public struct TimingModel
		{
			public TrainingDTO trainingDto;
			public int timeOfEnd;
			public int timeOfStart;

			public TimingModel(TrainingDTO trainingData)
			{
				this.trainingDto = trainingData;
				this.timeOfStart = trainingData.Created;
				this.timeOfEnd = GetEndOfTrainnig(trainingData);
			}
		}

		private Dictionary<long, TimingModel> fightersTrainingCache = new Dictionary<long, TimingModel>();
		private Dictionary<long, TimingModel> itemsTrainingCache = new Dictionary<long, TimingModel>();
		private Dictionary<long, TimingModel> trainersTrainingCache = new Dictionary<long, TimingModel>();

		/// <summary>
		/// Any TrainingComponent value other than these three yields null.
		/// </summary>
		public Dictionary<long, TimingModel> GetTrainingsCache(TrainingComponent trainingComponent)
		{
			switch (trainingComponent)
			{
				case TrainingComponent.FIGHTER:
					return this.fightersTrainingCache;
				case TrainingComponent.ITEM:
					return this.itemsTrainingCache;
				case TrainingComponent.TRAINER:
					return this.trainersTrainingCache;
			}
			return null;
		}

		/// <summary>
		/// Return the TimingModel for a corresponding training. When not find any return default.
		/// </summary>
		/// <returns></returns>
		public TimingModel GetTraining(TrainingComponent trainingComponent, long lookupID)
		{
			// Callers detect "not found" by comparing the result with default(TimingModel), whose
			// trainingDto is unset and whose times are zero.
			if (this.GetTrainingsCache(trainingComponent).ContainsKey(lookupID))
			{
				return this.GetTrainingsCache(trainingComponent)[lookupID];
			}

			return default(TimingModel);
		}

		/// <summary>
		/// Contains training by all ids
		/// </summary>
		/// <returns>True if caches have all ids</returns>
		private bool ContainsTraining(TrainingDTO training)
		{
			// All three keys must be present; if any one is missing the training is treated as new
			// and all three entries are overwritten.
			return this.fightersTrainingCache.ContainsKey(training.FighterId) && this.itemsTrainingCache.ContainsKey(training.GymItemId) && this.trainersTrainingCache.ContainsKey(training.StorageTrainerId);
		}

		/// <summary>
		/// Adds the or update training. 
		/// </summary>
		/// <param name="training">Training.</param>
		public void AddOrUpdateTraining(TrainingDTO training)
		{
			if (!this.ContainsTraining(training))
			{
				Log.i("SetNewTraining of training: {0} Now: {1}", training.Created, CustomDate.Now);
				var formatData = new TimingModel(training);

				this.fightersTrainingCache[training.FighterId] = formatData;
				this.itemsTrainingCache[training.GymItemId] = formatData;
				this.trainersTrainingCache[training.StorageTrainerId] = formatData;

				// Only the new-training path refreshes screen elements; the update path below does
				// not.
				Singleton<ScreensManager>.Instance.UpdateTrainingElements();
			}
			else
			{
				// The model is fetched by fighter id, but every field is reassigned, so the stored
				// result matches a freshly built TimingModel and is written back under all three
				// keys.
				var timingModel = this.GetTraining(TrainingComponent.FIGHTER, training.FighterId);
				timingModel.trainingDto = training;
				timingModel.timeOfStart = training.Created;
				timingModel.timeOfEnd = GetEndOfTrainnig(training);

				this.fightersTrainingCache[training.FighterId] = timingModel;
				this.itemsTrainingCache[training.GymItemId] = timingModel;
				this.trainersTrainingCache[training.StorageTrainerId] = timingModel;
			}
		}

		public void DeleteTraining(long fighterId) //this can ONLY call when we have from server SUCCESS  operation ok cause this is  recived from server
		{
			var training = this.GetTraining(TrainingComponent.FIGHTER, fighterId);
			if (training.Equals(default(TimingModel)))
			{
				Log.e("[TrainingHelper] Delete: Can't find training with fighter id: {0}", fighterId);
				return;
			}

			// Keys come from the stored DTO, so the item and trainer entries are removed even
			// though only the fighter id was passed in.
			this.fightersTrainingCache.Remove(training.trainingDto.FighterId);
			this.itemsTrainingCache.Remove(training.trainingDto.GymItemId);
			this.trainersTrainingCache.Remove(training.trainingDto.StorageTrainerId);

			this.FinishTraining(training);

			if (this.TrainingUpdated != null)
			{
				this.TrainingUpdated.Invoke();
			}
		}

		public void ClearTrainings()
		{
			this.fightersTrainingCache.Clear();
			this.itemsTrainingCache.Clear();
			this.trainersTrainingCache.Clear();
		}

		private static int GetEndOfTrainnig(TrainingDTO trainingDTO)
		{
			// The gym item must already exist in Gym.Items under GymItemId, since it is indexed
			// directly to find its store item.
			var trainerEmployee = Storage.GetGrid<TrainerGSI>().Get(trainingDTO.StorageTrainerId);
			var trainingType = Storage.GetGrid<TrainingTypeGSI>().Get(trainingDTO.StorageTrainingId);
			var gymItem = Singleton<GymManager>.Instance.Gym.Items[trainingDTO.GymItemId];
			var storeItem = Storage.GetGrid<ItemGSI>().Get(gymItem.ID);

			// The end time is built from the creation time, the training type's duration, the
			// item's TrainingTimeReduce and the trainer's AddDurationInMinutes.
			return global::Common.Helpers.TrainingHelper.TrainingFinishAt(trainingDTO.Created, trainingType.DurationInMinutes, storeItem.TrainingTimeReduce, trainerEmployee.AddDurationInMinutes);
		}

		void LateUpdate()
		{
			// Time accumulates across frames, and the scan runs once at least one second has built
			// up; resetting to zero drops any leftover fraction, so at 60 fps about 60 frames pass
			// per scan.
			this.time += Time.deltaTime;
			if (this.time < 1.0f)
			{
				return;
			}
			this.time = 0.0f;

			// Only the item cache is scanned, and entries are not removed here, so a finished
			// training is marked again every second until DeleteTraining runs.
			foreach (var trainingModel in Singleton<TrainingHelper>.Instance.GetTrainingsCache(TrainingComponent.ITEM))
			{
				// komora ready and finished
				if (trainingModel.Value.timeOfEnd <= CustomDate.Now)
				{
					this.TrainingReadyForPickup(trainingModel.Value);
				}
			}
		}

		private void TrainingReadyForPickup(TimingModel timinigModel)
		{
			this.UpdateTimingModel(timinigModel);
		}

		private void UpdateTimingModel(TimingModel timinigModel)
		{
			// Only items placed in the currently loaded gym scene get the collectable marker.
			if (CurrentGym != null && CurrentGym.ItemsInGym.Contains(timinigModel.trainingDto.GymItemId))
			{
				var gymItem = Singleton<GymManager>.Instance.Gym.GetGymSceneItem(timinigModel.trainingDto.GymItemId);

				if (gymItem != null)
				{
					gymItem.SetCollectableType(CollectType.TRAINING_FINISHED);
				}
			}
		}

		public void FinishTraining(TimingModel timingModel)
		{
			// Each participant is released only if it is still in the gym's collections, so a
			// missing fighter, item or trainer is skipped rather than failing.
			if (Singleton<GymManager>.Instance.Gym.Items.ContainsKey(timingModel.trainingDto.GymItemId))
			{
				Singleton<GymManager>.Instance.Gym.Items[timingModel.trainingDto.GymItemId].FinishTraining();
			}

			if (Singleton<GymManager>.Instance.Gym.AllFighters.ContainsKey(timingModel.trainingDto.FighterId))
			{
				Singleton<GymManager>.Instance.Gym.AllFighters[timingModel.trainingDto.FighterId].IsTraining = false;
			}

			if (Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed.ContainsKey(timingModel.trainingDto.StorageTrainerId))
			{
				Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed[timingModel.trainingDto.StorageTrainerId].FinishTraining();
			}

			Singleton<PopupSystem>.Instance.ShowCompleteTrainingPopup(
				timingModel,
				delegate
				{
					Singleton<PopupSystem>.Instance.HideCompleteTrainingPopup();
				}
			);

			Singleton<ScreensManager>.Instance.UpdateTrainingElements();
		}

		public int GetTimeToFinish(long fighterId)
		{
			return this.GetTimeToFinish(TrainingComponent.FIGHTER, fighterId);
		}

		public int GetTimeToItemFinish(long itemId)
		{
			return this.GetTimeToFinish(TrainingComponent.ITEM, itemId);
		}

		public int GetTimeToTrainerFinish(short trainerId)
		{
			return this.GetTimeToFinish(TrainingComponent.TRAINER, trainerId);
		}

		private int GetTimeToFinish(TrainingComponent component, long id)
		{
			var fighterTraining = this.GetTraining(component, id);

			//no training
			if (fighterTraining.Equals(default(TimingModel)))
			{
				return -1;
			}

			// Gives the remaining time in CustomDate.Now units; it turns negative once the end has
			// passed.
			return (int)(fighterTraining.timeOfEnd - CustomDate.Now);
		}

		public float Progress(int endtime, int startTime)
		{
			float training = (float)(endtime - startTime);
			// Remaining time is clamped at zero, so progress stops at 1 after the end; for
			// example, start 100, end 200 and now 150 give 1 - 50/100 = 0.5.
			return (1.0f - Math.Max((float)(endtime - CustomDate.Now), 0.0f) / training);
		}

		public bool isOnTraining(TrainingComponent component, long id)
		{
			// True for any cached entry, including a training that has finished but not yet been
			// deleted.
			var fighterTraining = this.GetTraining(component, id);

			//no training
			if (fighterTraining.Equals(default(TimingModel)))
			{
				return false;
			}

			return true;
		}
	}
}
