/*
 * Read helpers that rebuild the red or blue team stored on a ChallengeDTO, which is kept as
 * dictionaries, into a GymVsGymFighterSimpleDTO sequence through ToDTOEnumerable.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.DataTransferObjects
{ 
	public static class ChallengeDTOExt
	{
		public static IEnumerable<GymVsGymFighterSimpleDTO> GetBlueTeam(this ChallengeDTO dto)
		{
			return dto.BlueTeam.ToDTOEnumerable<GymVsGymFighterSimpleDTO>();
		}
		
		public static IEnumerable<GymVsGymFighterSimpleDTO> GetRedTeam(this ChallengeDTO dto)
		{
			return dto.RedTeam.ToDTOEnumerable<GymVsGymFighterSimpleDTO>();
		}
	}
}
