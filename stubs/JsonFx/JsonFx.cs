// Working replacement for Pathfinding's JsonFx (JsonReader, JsonWriter, [JsonName]) over Newtonsoft.Json: enums as names, [JsonName] renames.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Pathfinding.Serialization.JsonFx
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string jsonName) { Name = jsonName; }

        public string Name { get; private set; }
    }

    class JsonNameResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            var name = member.GetCustomAttribute<JsonNameAttribute>();
            if (name != null) property.PropertyName = name.Name;
            return property;
        }
    }

    static class JsonFxSettings
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new JsonNameResolver(),
            Converters = { new StringEnumConverter() },
        };
    }

    public static class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, JsonFxSettings.Settings);
        }
    }

    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, JsonFxSettings.Settings);
        }
    }
}
