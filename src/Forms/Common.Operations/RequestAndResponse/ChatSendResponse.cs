using PELRIZO.ByteParser;
using XData.ByteParser;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.Operations;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChatSendResponse : BaseResponse
    {
        public ChatSendResponse() : base() { }
    }
}
