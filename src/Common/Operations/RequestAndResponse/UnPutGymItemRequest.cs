/*
 * A request naming one gym item by its user gym item id, which is the single required field it
 * carries.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UnPutGymItemRequest : BaseRequest
    {
        public UnPutGymItemRequest()
        {
        }

        public UnPutGymItemRequest(long gymItemId)
        {
            GymItemId = gymItemId;
        }

        [DataMember(Code = (byte)DataMemberCodes.UserGymItemId, IsOptional = false)]
        public long GymItemId { get; private set; }
    }
}
