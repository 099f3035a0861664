/*
 * Returns gym types as a raw byte array under code 151; the constructor stores the caller's array
 * itself, not a copy.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetGymsResponse : BaseResponse
    {
        public GetGymsResponse()
        {
        }

        public GetGymsResponse(byte[] gymTypes)
        {
            GymTypes = gymTypes;
        }

        [DataMember(Code = 151, IsOptional = false)]
        public byte[] GymTypes { get; private set; }
    }
}
