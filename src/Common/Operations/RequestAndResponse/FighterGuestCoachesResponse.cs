/*
 * Returns a fighter's guest coaches as byte-keyed dictionaries. FighterGuestCoachesResponseExt
 * converts them back to FighterGuestCoachDTO objects.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FighterGuestCoachesResponse : BaseResponse
	{
		public FighterGuestCoachesResponse()
		{
		}

		public FighterGuestCoachesResponse(IEnumerable<FighterGuestCoachDTO> restingFighter)
		{
			// A null sequence leaves FighterGuestCoaches null, which the optional field allows.
			if (restingFighter != null)
			{
				FighterGuestCoaches = restingFighter.ToDictionaryList();
			}
		}

		[DataMember(Code = 151, IsOptional = true)]
		public List<Dictionary<byte, object>> FighterGuestCoaches { get; private set; }
	}
}
