/*
 * Request to hire a guest coach for one fighter, with a byte StorageGuestCoachId under code 153
 * and a long FighterId under code 142, both required.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class HireGuestCoachRequest : BaseRequest
    {
        public HireGuestCoachRequest()
        {
        }

        public HireGuestCoachRequest(byte storageGuestCoachId, long fighterId)
        {
            StorageGuestCoachId = storageGuestCoachId;
            FighterId = fighterId;
        }

        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; private set; }

        [DataMember(Code = 153, IsOptional = false)]
        public byte StorageGuestCoachId { get; set; }
    }
}
