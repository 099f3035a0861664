/*
 * Request that defines no data members of its own; both constructors produce the same empty
 * request.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class RefreshRecruitsRequest : BaseRequest
    {
        public RefreshRecruitsRequest()
        {
          
        }

        public RefreshRecruitsRequest(long userId)
        {
        }
    }
}
