/*
 * Converts a round's stored step dictionaries back into FightStepDTO objects, either one step by
 * index or all of them.
 */
using Obravel.Logger;
using System.Collections.Generic;
using System;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.DataTransferObjects
{ 
	public static class FightRoundDTOExt
	{
		public static FightStepDTO GetStep(this FightRoundDTO fightRoundDTO, int stepN)
		{
			// A negative or too-large index logs an error and yields null: with 10 steps, stepN 10
			// returns null.
			if (stepN < 0 || stepN >= fightRoundDTO.FightSteps.Count)
			{
				Log.e("[FightRoundDTO] step number exceeds the container index");
				return null;
			}

			return fightRoundDTO.FightSteps[stepN].ToDTO<FightStepDTO>();
		}
		
		public static IEnumerable<FightStepDTO> GetSteps(this FightRoundDTO fightRoundDTO)
		{
			return fightRoundDTO.FightSteps.ToDTOEnumerable<FightStepDTO>();
		}
	}
}
