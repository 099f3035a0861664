/*
 * Turns a dictionary of object values into one of strings with the same keys by calling ToString
 * on each value, so a null value throws.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DictionaryExt
{
    public static Dictionary<string, string> ToDictionaryStringString(this Dictionary<string, object> dictionary)
    {
        var result = new Dictionary<string, string>(dictionary.Count);

        foreach (var kvp in dictionary)
        {
            result.Add(kvp.Key, kvp.Value.ToString());
        }

        return result;
    }
}
