/*
 * Request identifying one gym item by its long GymItemId under required code 68; the parameterless
 * constructor leaves it at 0.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GymItemGenerateRequest : BaseRequest
    {
        public GymItemGenerateRequest()
        {
        }

        public GymItemGenerateRequest(long gymItemId)
        {
            GymItemId = gymItemId;
        }

        [DataMember(Code = 68, IsOptional = false)]
        public long GymItemId { get; private set; }
    }
}
