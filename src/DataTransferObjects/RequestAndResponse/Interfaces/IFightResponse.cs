/*
 * Lets a response expose its fight as one read-only byte-keyed dictionary.
 */
using System.Collections.Generic;

namespace Common.Operations.RequestAndResponse.Interfaces
{
    public interface IFightResponse
    {
        Dictionary<byte, object> Fight { get; }
    }
}
