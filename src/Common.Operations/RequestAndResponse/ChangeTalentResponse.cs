/*
 * Empty reply to a talent change, with no fields of its own.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChangeTalentResponse : BaseResponse
    {
        public ChangeTalentResponse() : base() { }
    }
}
