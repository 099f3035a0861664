/*
 * Response carrying a list of fighters. The constructor flattens each FighterSimpleDTO into a
 * byte-keyed dictionary under the Fighters code, and RefreshRecruitsResponseExt converts them
 * back.
 */
using System.Collections.Generic;

using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using Obravel.Operations.DataTransferObjects;
using Common.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
    public class RefreshRecruitsResponse : BaseResponse
    {
        public RefreshRecruitsResponse()
        {
          
        }

        public RefreshRecruitsResponse(IEnumerable<FighterSimpleDTO> fighters)
        {
            Fighters = fighters.ToDictionaryList();
        }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Fighters)]
        public List<Dictionary<byte, object>> Fighters { get; private set; }
    }
}
