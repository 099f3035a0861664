/*
 * Empty reply to a training cancellation; it carries only BaseResponse data.
 */
using Obravel.Operations.RequestAndResponse;

namespace Common.Operations.RequestAndResponse
{
    public class CancelTrainingResponse : BaseResponse
    {
        public CancelTrainingResponse() : base()
        {
        }
    }
}
