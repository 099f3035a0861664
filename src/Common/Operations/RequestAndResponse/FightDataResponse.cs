/*
 * A response carrying one fight, flattened by the DTO's ToDictionary into byte-keyed values under
 * the required data member code 40. The parameterless constructor leaves Fight unset.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse.Interfaces;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FightDataResponse : BaseResponse, IFightResponse
    {
        public FightDataResponse()
        {
        }

        public FightDataResponse(FightDTO fight)
        {
            Fight = fight.ToDictionary();
        }

        [DataMember(Code = 40, IsOptional = false)]
        public Dictionary<byte, object> Fight { get; private set; }
    }
}
