/*
 * Request naming one fight by its int Id under required code 167; the parameterless constructor
 * leaves Id at 0.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetFightRequest : BaseRequest
    {
        public GetFightRequest()
        {
        }

        public GetFightRequest(int id)
        {
            Id = id;
        }

        [DataMember(Code = 167, IsOptional = false)]
        public int Id { get; private set; }
    }
}
