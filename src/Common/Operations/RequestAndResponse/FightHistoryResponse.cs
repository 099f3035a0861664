/*
 * Returns fight history to the client, turning each FightHistoryDTO into a byte-keyed dictionary
 * for sending. FightHistoryResponseExt turns them back into DTOs.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FightHistoryResponse : BaseResponse
    {
        /// <summary>
        /// The parameterless constructor leaves Fights null until the field is filled.
        /// </summary>
        public FightHistoryResponse()
        {
        }

        public FightHistoryResponse(IEnumerable<FightHistoryDTO> fights)
        {
            Fights = fights.ToDictionaryList();
        }

        [DataMember(Code = 30, IsOptional = false)]
        public List<Dictionary<byte, object>> Fights { get; private set; }
    }
}
