/*
 * Asks for additional data on fighters, carrying their ids as an array whether one id or a list
 * was given.
 */
using System.Collections.Generic;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FighterAdditionalRequest : BaseRequest
    {
        public FighterAdditionalRequest()
        {
        }

        public FighterAdditionalRequest(long fighterId)
        {
            FighterIds = new long[] {fighterId};
        }

        public FighterAdditionalRequest(IList<long> fighterIds)
        {
            // Copies the list into a fresh array, so later changes to fighterIds do not reach the
            // request. For example, [7, 9] gives FighterIds {7, 9}, and an empty list gives an
            // empty array.
            FighterIds = new long[fighterIds.Count];
            for (var i = 0; i < fighterIds.Count; i++)
            {
                FighterIds[i] = fighterIds[i];
            }
        }

        [DataMember(Code = 142, IsOptional = false)]
        public long[] FighterIds { get; set; }
    }
}
