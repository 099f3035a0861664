// Working replacement for LitJson (JsonData, JsonMapper): a JSON tree over Newtonsoft.Json, with the maker's ParseTo* helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData
    {
        readonly JToken token;

        internal JsonData(JToken token) { this.token = token; }

        internal static JsonData Wrap(JToken token)
        {
            return token == null || token.Type == JTokenType.Null ? null : new JsonData(token);
        }

        public JsonData this[string key]
        {
            get
            {
                JToken value;
                if (!((JObject)token).TryGetValue(key, out value)) throw new KeyNotFoundException(key);
                return Wrap(value);
            }
        }

        public JsonData this[int index] { get { return Wrap(((JArray)token)[index]); } }

        /// <summary>
        /// On a value that is neither an array nor an object this cast throws InvalidCastException,
        /// where LitJson throws InvalidOperationException.
        /// </summary>
        public int Count { get { return ((JContainer)token).Count; } }

        public ICollection<string> Keys { get { return ((JObject)token).Properties().Select(p => p.Name).ToList(); } }

        internal bool ContainsKey(string key) { return token is JObject o && o.ContainsKey(key); }

        public override string ToString()
        {
            var value = token as JValue;
            // An object or array gives its compact JSON text here, while LitJson's ToString gives
            // only the words "JsonData object" or "JsonData array".
            if (value == null) return token.ToString(Formatting.None);
            return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }

        internal T To<T>() { return token.ToObject<T>(); }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            // LitJson keeps a date's text as it is written
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JsonData.Wrap(JToken.ReadFrom(reader));
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }

    public static class JsonDataExtensions
    {
        public static int ParseToInt(this JsonData data, string key, int defaultValue = 0)
        {
            return data.ContainsKey(key) && data[key] != null ? data[key].To<int>() : defaultValue;
        }

        public static float ParseToFloat(this JsonData data, string key, float defaultValue = 0)
        {
            return data.ContainsKey(key) && data[key] != null ? data[key].To<float>() : defaultValue;
        }

        public static bool ParseToBool(this JsonData data, string key, bool defaultValue = false)
        {
            return data.ContainsKey(key) && data[key] != null ? data[key].To<bool>() : defaultValue;
        }

        public static string ParseToString(this JsonData data, string key, string defaultValue = null)
        {
            return data.ContainsKey(key) && data[key] != null ? data[key].ToString() : defaultValue;
        }

        public static JsonData ParseToJson(this JsonData data, string key, JsonData defaultValue = null)
        {
            return data.ContainsKey(key) && data[key] != null ? data[key] : defaultValue;
        }

        public static int[] ParseToIntArray(this JsonData data) { return data.To<int[]>(); }

        public static byte[] ParseToByteArray(this JsonData data) { return data.To<List<byte>>().ToArray(); }
    }
}
