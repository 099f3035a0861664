/*
 * Asks to recruit a fighter by id. The constructor takes an int, which widens to the long
 * FighterId.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FighterRecruitRequest : BaseRequest
	{
        public FighterRecruitRequest()
        {
        }

        public FighterRecruitRequest(int fighterId)
        {
            FighterId = fighterId;
        }

        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; private set; }
    }
}
