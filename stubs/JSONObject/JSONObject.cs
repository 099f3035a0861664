// Stand-in for the JSONObject asset-store parser (only read through JsonHelper, which nothing calls): a node that holds no fields.
public class JSONObject
{
    public float f;
    public string str;
    public bool b;

    public bool HasField(string name) { return false; }

    public JSONObject GetField(string name) { return null; }
}
