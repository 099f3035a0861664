/*
 * Carries gym members as byte-keyed dictionaries under required code 72, built from GymMemberDTO
 * values by ToDictionaryList. The parameterless constructor leaves GymMembers null.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetGymMembersResponse : BaseResponse
    {
        public GetGymMembersResponse()
        {
        }

        public GetGymMembersResponse(IEnumerable<GymMemberDTO> members)
        {
            GymMembers = members.ToDictionaryList();
        }

        [DataMember(Code = 72, IsOptional = false)]
        public List<Dictionary<byte, object> > GymMembers { get; private set; }
    }
}
