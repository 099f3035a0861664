/*
 * Returns chat history as a list of byte-keyed dictionaries built from ChatMessageDTO items.
 * ChatHistoryResponseExt.GetHistory turns them back into DTOs.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChatHistoryResponse : BaseResponse
    {
        public ChatHistoryResponse() : base() { }

        /// <summary>
        /// Only this constructor fills History. The parameterless constructor leaves it null, which
        /// the optional flag permits.
        /// </summary>
        public ChatHistoryResponse(IEnumerable<ChatMessageDTO> history) : base()
        {
            History = history.ToDictionaryList();
        }

        [DataMember(Code = (byte)151, IsOptional = true)]
        public List<Dictionary<byte, object>> History { get; private set; }
    }
}
