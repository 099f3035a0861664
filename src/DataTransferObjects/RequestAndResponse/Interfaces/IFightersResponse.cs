/*
 * Lets a response expose its fighters as a read-only list of byte-keyed dictionaries.
 */
using System.Collections.Generic;

namespace Common.Operations.RequestAndResponse.Interfaces
{
    public interface IFightersResponse
    {
        List<Dictionary<byte, object>> Fighters { get; }
    }
}
