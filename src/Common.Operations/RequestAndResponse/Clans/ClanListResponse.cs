/*
 * Returns clans as a list of byte-keyed dictionaries built from ClanDTO items by ToDictionaryList.
 * The list is required under code 9 and has a public setter.
 */
using System.Collections.Generic;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using Common.Operations.DataTransferObjects.Clan;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanListResponse : BaseResponse
    {
        public ClanListResponse()
            : base()
        {
        }

        public ClanListResponse(IEnumerable<ClanDTO> clans) : base()
        {
            Clans = clans.ToDictionaryList();
        }

        [DataMember(Code = (byte)9, IsOptional = false)]
        public List<Dictionary<byte, object>> Clans { get; set; }
    }
}
