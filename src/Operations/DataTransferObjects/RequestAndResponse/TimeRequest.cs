/*
 * Request carrying one required int ClientTime, sent under a literal code rather than a
 * DataMemberCodes entry.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class TimeRequest : BaseRequest
    {
        public TimeRequest()
        {
          
        }
        public TimeRequest(int time)
        {
          ClientTime = time;
        }

        [DataMember(IsOptional = false, Code = 10)]
        public int ClientTime {get ; set; }
    }
}
