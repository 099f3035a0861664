/*
 * Returns a list of fighters as byte-keyed dictionaries, one per FighterSimpleDTO, and implements
 * IFightersResponse. FriendsFightersResponseExt reads single entries back by index.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse.Interfaces;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FriendsFightersResponse : BaseResponse, IFightersResponse
    {
        public FriendsFightersResponse()
        {

        }

		public FriendsFightersResponse(IEnumerable<FighterSimpleDTO> fighters)
		{
			Fighters = fighters.ToDictionaryList();
		}

		[DataMember(Code = 140, IsOptional = false)]
        public List<Dictionary<byte, object>> Fighters { get; private set; }
    }
}
