/*
 * Response carrying resting fighters. The constructor flattens each RestingFighterDTO into a
 * byte-keyed dictionary, and GetRestingFightersResponseExt turns the list back into DTOs. The
 * default constructor leaves the list null.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;

using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class RestingFightersResponse : BaseResponse
    {
        public RestingFightersResponse()
        {
          
        }

        public RestingFightersResponse(IEnumerable<RestingFighterDTO> restingFighter)
        {
          RestingFighters = restingFighter.ToDictionaryList<RestingFighterDTO>();
        }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.RestingFighters)]
        public List<Dictionary<byte, object>> RestingFighters { get; private set; }
    }
}
