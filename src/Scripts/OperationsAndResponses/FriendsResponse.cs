/*
 * Carries a list of friend relations as byte-keyed dictionaries. The constructor flattens
 * FriendRelationDTO objects, and GetList rebuilds them, returning an empty array when List was
 * never set.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FriendsResponse : BaseResponse
    {
        public FriendsResponse()
        {
        }

        public FriendsResponse(IEnumerable<FriendRelationDTO> list)
        {
            // Null input leaves List null rather than empty, and the member is marked optional.
            if (list != null)
            {
                List = list.ToDictionaryList();
            }
        }

        [DataMember(Code = 151, IsOptional = true)]
        public List<Dictionary<byte, object>> List { get; private set; }
    }
    public static class FriendsResponseExt
    {
        public static IEnumerable<FriendRelationDTO> GetList(this FriendsResponse response)
        {
            return response.List == null ? new FriendRelationDTO[] { } : response.List.ToDTOEnumerable<FriendRelationDTO>();
        }
    }
}
