/*
 * Asks to remove a fighter by id, which is held as an int with a public setter and sent under code
 * 142.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FighterRemoveRequest : BaseRequest
	{
        public FighterRemoveRequest()
        {
        }

        public FighterRemoveRequest(int fighterId)
        {
            FighterId = fighterId;
        }

        [DataMember(Code = 142, IsOptional = false)]
        public int FighterId { get; set; }
    }
}
