/*
 * Request carrying one required 64-bit user id, fixed at construction by its private setter. The
 * default constructor leaves it at 0.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;


namespace Common.Operations.RequestAndResponse
{
    public class ManagerProfileInfoRequest : BaseRequest
    {
        public ManagerProfileInfoRequest()
        {
        }

        public ManagerProfileInfoRequest(Int64 userId)
          : base()
        {
            UserId = userId;
        }

        [DataMember(IsOptional = false, Code = (Byte)DataMemberCodes.UserId)]
        public Int64 UserId { get; private set; }
    }
}
