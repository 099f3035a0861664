/*
 * Empty reply to a chat send; it declares no fields beyond BaseResponse.
 */
using Common.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChatSendResponse : BaseResponse
    {
        public ChatSendResponse() : base() { }
    }
}
