// Stand-in for the JSONObject asset-store parser (only read through JsonHelper, which nothing calls): a node with named fields and a number/string/bool value.
using System.Collections.Generic;

public class JSONObject
{
    readonly Dictionary<string, JSONObject> fields = new Dictionary<string, JSONObject>();

    public float f;
    public string str;
    public bool b;

    public bool HasField(string name) { return fields.ContainsKey(name); }

    public JSONObject GetField(string name)
    {
        JSONObject field;
        return fields.TryGetValue(name, out field) ? field : null;
    }
}
