/*
 * A request that carries no data members of its own.
 */
using Obravel.Operations.RequestAndResponse;

namespace Common.Operations.RequestAndResponse
{
    public class UserFightersRequest : BaseRequest
    {
    }
}
