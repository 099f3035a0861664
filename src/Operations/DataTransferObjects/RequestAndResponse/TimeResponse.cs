/*
 * Response carrying one int ClientTime back. Its literal code differs from the one TimeRequest
 * uses for its own ClientTime.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class TimeResponse : BaseResponse
    {
        public TimeResponse()
        {
        }

      public TimeResponse(int clientTime)
      {
        ClientTime = clientTime;
      }

        [DataMember(IsOptional = false , Code = 56)]
        public int ClientTime { get; set; }
    }
}
