using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Types;
using System;

namespace Assets.Common.Helpers
{
	public class StatisticsValues
	{
		public StatisticsValues(int points, int successes, int attempts, bool isBase)
		{
			Points = points;
			Successes = successes;
			Attempts = attempts;
			isBaseType = isBase;
		}

		/// <summary>
		/// current value points of skill.
		/// </summary>
		public int Points { get; set; }

		/// <summary>
		/// count of successfull generic moves.
		/// </summary>
		public int Successes { get; set; }

		/// <summary>
		/// count of all generic moves.
		/// </summary>
		public int Attempts { get; set; }

		public bool isBaseType { get; set; }

		public bool isProffesionalType
		{
			get;
			private set;
		}

		/// <summary>
		/// calculate percentage of successfull generic moves.
		/// </summary>
		/// <returns>percentage of successfull generic moves.</returns>
		public float GetSuccessesPercentage()
		{
			if (Successes == 0 || Attempts == 0)
			{
				return 0f;
			}
			float percent = (float)Successes / Attempts;
			return (float)Math.Round(percent, 4);
		}

		public void SetSkillSuccess(FighterMoveStatisticDTO fighterStatisticDto)
		{
			Successes = fighterStatisticDto.Successes;
			Attempts = fighterStatisticDto.Successes + fighterStatisticDto.Failures;
			isProffesionalType = fighterStatisticDto.Type == 1;
		}

		public static bool IsGenericSkill(byte skillID)
		{
			return skillID == 18;
		}
	}
}
