/*
 * Returns the authentication result: an auth state byte, a required queue position, and optional
 * ClientTime and Secret fields that share codes 10 and 221 with AuthenticateRequest.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class AuthenticateResponse : BaseResponse
    {
        public AuthenticateResponse() : base()
        {
        }

        [DataMember(Code = (byte)196, IsOptional = true)]
        public byte AuthState { get; set; }

        [DataMember(Code = (byte)10, IsOptional = true)]
        public int ClientTime
        {
            get;
            set;
        }

        /// <summary>
        /// This is the only required field.
        /// </summary>
        [DataMember(Code = (byte)223, IsOptional = false)]
        public int QueuePosition { get; set; }

        [DataMember(Code = (byte)221, IsOptional = true)]
        public string Secret { get; set; }
    }
}
