/*
 * Reads a FighterGuestCoachesResponse back as FighterGuestCoachDTO objects. FighterGuestCoaches is
 * null when the response was built from a null sequence.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
	public static class FighterGuestCoachesResponseExt
	{
		public static IEnumerable<FighterGuestCoachDTO> GetFighterGuestCoaches(this FighterGuestCoachesResponse response)
		{
			return response.FighterGuestCoaches.ToDTOEnumerable<FighterGuestCoachDTO>();
		}
	}
}
