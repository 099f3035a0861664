/*
 * Sends one chat message as a required byte array under code 245. The constructor stores the array
 * reference it is given rather than a copy.
 */
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChatSendRequest : BaseRequest
    {
        public ChatSendRequest() : base() { }

        public ChatSendRequest(byte[] messageBytes) : base() {
            MessageBytes = messageBytes;
        }

        [DataMember(Code = (byte)245, IsOptional = false)]
        public byte[] MessageBytes { get; private set; }
    }
}
