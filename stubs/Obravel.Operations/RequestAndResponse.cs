// Working replacement for the maker's missing Obravel.Operations library: the request and response bases.
using Obravel.Operations.DataTransferObjects;

namespace Obravel.Operations.RequestAndResponse
{
    public abstract class BaseRequest : BaseDTO
    {
    }

    public abstract class BaseResponse : BaseDTO
    {
    }
}
