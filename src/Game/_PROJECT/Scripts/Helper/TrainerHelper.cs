/*
 * Turns trainer data into training-type lists and lookups over the gym held by the GymManager
 * singleton. GetTrainingTypes resolves a trainer's type ids against TrainingTypeGSI for display
 * data. The other two methods read the gym's hired or available trainers.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

namespace Assets.Scripts.Helper
{
	class TrainerHelper
	{
		public static List<TrainingTypeData> GetTrainingTypes(TrainerGRSI selectedTrainer)
		{
			var result = new List<TrainingTypeData>();

			// A null trainer gives an empty list, not an exception.
			if (selectedTrainer != null)
			{
				foreach (var typeId in selectedTrainer.TrainingTypeIds)
				{
					// Type ids that are missing from the grid are dropped silently.
					if (Storage.GetGrid<TrainingTypeGSI>().ContainsInnerKey(typeId))
					{
						var trainingTypeGsi = Storage.GetGrid<TrainingTypeGSI>().Get(typeId);
						result.Add(new TrainingTypeData(typeId, trainingTypeGsi.Name, trainingTypeGsi.DurationInMinutes));
					}
				}
			}

			return result;
		}

		public static HashSet<short> GetAllGymTrainingTypes()
		{
			var result = new HashSet<short>();
			// The HashSet merges types that several hired trainers share.
			foreach (var trainer in Singleton<GymManager>.Instance.Gym.HiredTrainers)
			{
				foreach (var tt in trainer.Value.TrainingTypeIds)
				{
					result.Add(tt);
				}
			}

			return result;
		}

		public static IEnumerable<short> GetTrainerIds(IEnumerable<short> trainingTypes)
		{
			// The query is lazy, so it reads the gym's trainers and trainingTypes each time it is
			// enumerated, not when it is called.
			return Singleton<GymManager>.Instance.Gym.AvailableTrainers
				.Where(t => t.Value.TrainingTypeIds.Intersect(trainingTypes.Select(tt => (byte)tt)).Any())
				.Select(t => t.Key);
		}

	}

	/// <summary>
	/// An immutable value with only a private setter, filled once by the constructor.
	/// </summary>
	public struct TrainingTypeData
	{
		public TrainingTypeData(short typeId, string name, short durationInMinutes) : this()
		{
			TypeId = typeId;
			Name = name;
			DurationInMinutes = durationInMinutes;
		}

		public short TypeId { get; private set; }
		public string Name { get; private set; }
		public short DurationInMinutes{ get; private set; }
	}
}
