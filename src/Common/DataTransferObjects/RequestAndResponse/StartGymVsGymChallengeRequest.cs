/*
 * Request carrying three required values: a byte gym type id, an array of fighter ids and one
 * opponent id. The default constructor leaves the array null and both numbers at 0.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class StartGymVsGymChallengeRequest : BaseRequest
    {
        public StartGymVsGymChallengeRequest()
        {
        }

        /// <summary>
        /// The fighterIds array is stored by reference, so changes the caller makes to it afterward
        /// appear in the request.
        /// </summary>
        public StartGymVsGymChallengeRequest(byte storageGymTypeId, long[] fighterIds, long opponentId)
          : base()
        {
            StorageGymTypeId = storageGymTypeId;
            FighterIds = fighterIds;
            OpponentId = opponentId;
        }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.FighterIds)]
        public long[] FighterIds { get; set; }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.OpponentId)]
        public long OpponentId { get; set; }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.StorageGymTypeId)]
        public byte StorageGymTypeId { get; set; }
    }
}
