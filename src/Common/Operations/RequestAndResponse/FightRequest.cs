/*
 * Asks to start a fight for a fighter at a given difficulty byte. A second constructor also names
 * a specific opponent.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FightRequest : BaseRequest
    {
        public FightRequest()
        {
        }

        public FightRequest(long fighterId, byte dificulty)
        {
            FighterId = fighterId;
            Dificulty = dificulty;
        }

		/// <summary>
		/// Chains to the two-argument constructor, then sets OpponentId. When this constructor is
		/// not used, OpponentId stays at 0.
		/// </summary>
		public FightRequest(long fighterId, byte dificulty, long opponentId) : this(fighterId, dificulty)
		{
			OpponentId = opponentId;
		}

		[DataMember(Code = 149, IsOptional = false)]
        public byte Dificulty { get; set; }

        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; set; }

        [DataMember(Code = 38, IsOptional = true)]
        public long OpponentId { get; set; }
    }
}
