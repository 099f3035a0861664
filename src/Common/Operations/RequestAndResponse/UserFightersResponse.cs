/*
 * A response listing fighters in their simple DTO form, each turned into a byte-keyed dictionary
 * under the required Fighters code. It also implements IFightersResponse.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse.Interfaces;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UserFightersResponse : BaseResponse, IFightersResponse
    {
        public UserFightersResponse()
        {
        }

        public UserFightersResponse(IEnumerable<FighterSimpleDTO> fighters)
        {
            Fighters = fighters.ToDictionaryList();
        }

        [DataMember(Code = (byte)DataMemberCodes.Fighters, IsOptional = false)]
        public List<Dictionary<byte, object>> Fighters { get; private set; }
    }
}
