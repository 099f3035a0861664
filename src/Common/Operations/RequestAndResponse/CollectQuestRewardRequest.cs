/*
 * Asks to collect the reward of one quest, named by a short storage quest id.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class CollectQuestRewardRequest : BaseRequest
    {
        /// <summary>
        /// Leaves StorageQuestId at 0; the property's public setter lets it be filled later.
        /// </summary>
        public CollectQuestRewardRequest()
        {
        }

        public CollectQuestRewardRequest(short storageQuestId)
        {
            StorageQuestId = storageQuestId;
        }
       

        [DataMember(Code = 164, IsOptional = false)]
        public short StorageQuestId { get; set; }
    }
}
