/*
 * Carries one fighter id, sent under code 142 and set only through the constructor.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FighterSimpleRequest : BaseRequest
	{

        public FighterSimpleRequest()
        {

        }
        public FighterSimpleRequest(long fighterId)
        {
            FighterId = fighterId;
        }

		[DataMember(Code = 142, IsOptional = false)]
		public long FighterId { get; private set; }
	}
}
