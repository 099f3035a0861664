/*
 * Readers that rebuild FightRoundDTO objects from a FightDTO's stored round dictionaries, either
 * one round by index or the whole list.
 */
using Obravel.Logger;
using System.Collections.Generic;
using System;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.DataTransferObjects
{ 
	public static class FightDTOExt
	{
		public static FightRoundDTO GetRound(this FightDTO fightDTO, int roundN)
		{ 
			// An out-of-range index logs an error and returns null instead of throwing: with 3
			// rounds the valid indexes are 0 to 2, so roundN 3 gives null.
			if (roundN < 0 || roundN >= fightDTO.Rounds.Count){
				Log.e("[Fight DTO] Wrong get round index");
				return null;
			}
			
			return fightDTO.Rounds[roundN].ToDTO<FightRoundDTO>(); 
		}
		
		public static IEnumerable<FightRoundDTO> GetRounds(this FightDTO fightDTO)
		{
			return fightDTO.Rounds.ToDTOEnumerable<FightRoundDTO>();
		}
	}
}
