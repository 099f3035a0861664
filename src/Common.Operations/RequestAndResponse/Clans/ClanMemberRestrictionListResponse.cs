/*
 * Returns a clan's restricted users as a required list of byte-keyed dictionaries under code 11,
 * converted from ClanRestrictedUserDTO items.
 */
using System.Collections.Generic;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using Common.Operations.DataTransferObjects.Clan;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanMemberRestrictionListResponse : BaseResponse
    {
        public ClanMemberRestrictionListResponse() : base() { }

        /// <summary>
        /// The conversion happens once, here. The public setter lets callers replace the list, and
        /// the parameterless constructor leaves it null.
        /// </summary>
        public ClanMemberRestrictionListResponse(IEnumerable<ClanRestrictedUserDTO> clanMemberRestrictionList) : base()
        {
            ClanMemberRestrictionList = clanMemberRestrictionList.ToDictionaryList();
        }

        [DataMember(Code = (byte)11, IsOptional = false)]
        public List<Dictionary<byte, object>> ClanMemberRestrictionList { get; set; }
    }
}
