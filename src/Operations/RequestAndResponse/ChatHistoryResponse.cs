/*
 * Turns the dictionaries in ChatHistoryResponse.History back into ChatMessageDTO objects through
 * ToDTOEnumerable. This is the reverse direction of the ToDictionaryList call in that response's
 * constructor.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
    public static class ChatHistoryResponseExt
    {
        public static IEnumerable<ChatMessageDTO> GetHistory(this ChatHistoryResponse response)
        {
            return response.History.ToDTOEnumerable<ChatMessageDTO>();
        }
    }
}
