/*
 * Reads typed values from a JSONObject by key, falling back to zero, false, an empty string or
 * null when the key is absent.
 */
using LitJson;

public static class JsonHelper
{
	// getters
	public static int GetInt(JSONObject r, string key) { JSONObject t; if (r.HasField(key)) t = r.GetField(key); else return 0; return (int)t.f; }
	public static float GetFloat(JSONObject r, string key) { JSONObject t; if (r.HasField(key)) t = r.GetField(key); else return 0f; return t.f; }
	public static string GetString(JSONObject r, string key) { JSONObject t; if (r.HasField(key)) t = r.GetField(key); else return string.Empty; return t.str; }
	public static bool GetBool(JSONObject r, string key) { JSONObject t; if (r.HasField(key)) t = r.GetField(key); else return false; return t.b; }
	/// <summary>
	/// Callers must null-check the result, since a missing key gives null.
	/// </summary>
	public static JSONObject GetJson(JSONObject r, string key) { JSONObject t; if (r.HasField(key)) t = r.GetField(key); else return null; return t; }
}
