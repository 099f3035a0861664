/*
 * Turns a challenge's stored fight dictionaries back into GymVsGymFighterDTO objects through
 * ToDTOEnumerable.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.DataTransferObjects.t
{ 
	public static class GymVsGymChallengeDTOExt
	{
		public static IEnumerable<GymVsGymFighterDTO> GetFights(this GymVsGymChallengeDTO gymVsGymChallengeDTO)
		{
			return gymVsGymChallengeDTO.Fights.ToDTOEnumerable<GymVsGymFighterDTO>();
		}
	}
}
