/*
 * Lets any response expose its countable items as a read-only list of byte-keyed dictionaries.
 */
using System.Collections.Generic;

namespace Common.Operations.RequestAndResponse.Interfaces
{
    public interface ICountableItemsResponse
    {
        List<Dictionary<byte, object>> CountableItems { get; }
    }
}
