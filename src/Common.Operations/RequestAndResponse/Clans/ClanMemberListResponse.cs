/*
 * Returns clan members as a required list of byte-keyed dictionaries under code 10, built from
 * ClanUserDTO items.
 */
using System.Collections.Generic;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using Common.Operations.DataTransferObjects.Clan;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanMemberListResponse : BaseResponse
    {
        /// <summary>
        /// The parameterless constructor leaves ClanUsers null; the list can be assigned later
        /// through the public setter.
        /// </summary>
        public ClanMemberListResponse() : base() { }

        public ClanMemberListResponse(IEnumerable<ClanUserDTO> clanUsers) : base()
        {
            ClanUsers = clanUsers.ToDictionaryList();
        }

        [DataMember(Code = (byte)10, IsOptional = false)]
        public List<Dictionary<byte, object>> ClanUsers { get; set; }
    }
}
