/*
 * Asks for one page of fight history, optionally for a given fighter, given as a skip position and
 * a count to take.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FightHistoryRequest : BaseRequest
    {
        public FightHistoryRequest()
        {
        }

        public FightHistoryRequest(long? fighterId, short skipIndex, byte takeCount)
        {
            // A null fighterId leaves FighterId null, and the field is marked optional.
            if (fighterId != null)
            {
                FighterId = fighterId.Value;
            }
            // SkipIndex is a short and TakeCount a byte, so TakeCount can ask for at most 255 and
            // SkipIndex can reach at most 32767.
            SkipIndex = skipIndex;
            TakeCount = takeCount;
        }

        [DataMember(Code = 142, IsOptional = true)]
        public long? FighterId { get; private set; }

        [DataMember(Code = 96, IsOptional = false)]
        public short SkipIndex { get; private set; }

        [DataMember(Code = 95, IsOptional = false)]
        public byte TakeCount { get; private set; }
    }
}
