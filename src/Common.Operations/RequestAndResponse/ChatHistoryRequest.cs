/*
 * Asks for chat history; it carries no parameters beyond BaseRequest.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChatHistoryRequest : BaseRequest
    {
        public ChatHistoryRequest() : base() { }
    }
}
