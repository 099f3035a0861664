// Plain stand-in for the game's servers: builds the served storage from a readable data file through the game's own storage classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Common.ByteParser;
using Obravel.Logger;
using Obravel.Storage;

namespace GameServer
{
    // {"Version": n, "Tables": {"GymTypeGSI": {"Header": {field: value}, "Rows": {"key": {field: value}}}}}
    // Fields are named by their [Data] description; a missing field keeps its default; a translated text is {"EN": "..."}.
    public class ServedStorage
    {
        public int Version;
        public Dictionary<long, byte[]> Items = new Dictionary<long, byte[]>();
    }

    static class StorageBuilder
    {
        static readonly Dictionary<string, Type> gameTypes = typeof(PhotonSettings).Assembly.GetTypes()
            .Where(t => typeof(GridStorageItem).IsAssignableFrom(t) && !t.IsAbstract)
            .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

        public static ServedStorage Build(string path)
        {
            CustomLibrary.Init();
            // The storage classes log through StorageLog, whose getter throws while no logger is set.
            try { StorageLog.Logger.ToString(); }
            catch (Exception) { StorageLog.Logger = new CustomLogger(LogLevel.Error); }

            JsonElement root = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).RootElement;
            var result = new ServedStorage { Version = root.GetProperty("Version").GetInt32() };

            foreach (JsonProperty table in root.GetProperty("Tables").EnumerateObject())
            {
                Type gridType;
                if (!gameTypes.TryGetValue(table.Name, out gridType))
                    throw new InvalidDataException("data file: no storage table " + table.Name);
                var grid = (GridStorageItem)Activator.CreateInstance(gridType);

                JsonElement rows, header;
                var keys = table.Value.TryGetProperty("Rows", out rows) ? rows.EnumerateObject().ToList() : new List<JsonProperty>();
                object[] headerData = Fields(grid, table.Value.TryGetProperty("Header", out header) ? header : (JsonElement?)null, table.Name);
                if (grid.IsStatic)
                    headerData[0] = grid.BaseDataTypes[0].ParseObject(keys.Count.ToString(CultureInfo.InvariantCulture));
                else if (grid.IsDynamic)
                    headerData[0] = grid.BaseDataTypes[0].ParseObject(string.Join(",", keys.Select(k => k.Name)));
                Add(result, grid, new StorageKey(grid.GridKey), headerData);

                foreach (JsonProperty row in keys)
                {
                    var item = (BaseStorageItem)Activator.CreateInstance(grid.ValueType);
                    Add(result, item, grid.GetInnerStorageKey(Key(gridType, row.Name)), Fields(item, row.Value, table.Name + "[" + row.Name + "]"));
                }
            }

            Server.Write("storage version {0}: {1} keys from {2}", result.Version, result.Items.Count, path);
            return result;
        }

        // A row of a table keyed by an enum may be named by the enum's member.
        static string Key(Type gridType, string key)
        {
            Type t = gridType;
            while (!t.IsGenericType || t.GetGenericTypeDefinition() != typeof(GridStorageItem<,>))
                t = t.BaseType;
            Type keyType = t.GetGenericArguments()[0];
            long number;
            if (!keyType.IsEnum || long.TryParse(key, out number))
                return key;
            return Convert.ToInt64(Enum.Parse(keyType, key)).ToString(CultureInfo.InvariantCulture);
        }

        static void Add(ServedStorage storage, BaseStorageItem item, StorageKey key, object[] data)
        {
            if (!item.Init(key, data))
                throw new InvalidDataException("data file: can't store " + key.ToStringFull());
            if (storage.Items.ContainsKey(key.Key))
                throw new InvalidDataException("data file: two tables store " + key.ToStringFull());
            storage.Items[key.Key] = item.GetBytes();

            for (int i = 0; i < data.Length; i++)
            {
                if (!(item.BaseDataTypes[i] is LocalizedDictionaryDataType))
                    continue;
                foreach (KeyValuePair<string, string> text in (Dictionary<string, string>)data[i])
                {
                    var localized = new LocalizedSI();
                    Add(storage, localized, LocalizedSK.Create(key, text.Key, (byte)i), new object[] { text.Value });
                }
            }
        }

        static object[] Fields(BaseStorageItem item, JsonElement? values, string where)
        {
            object[] data = item.GetDefaultValues.ToArray();
            if (values == null)
                return data;
            foreach (JsonProperty field in values.Value.EnumerateObject())
            {
                int index = Array.IndexOf(item.Descriptions, field.Name);
                if (index < 0)
                    throw new InvalidDataException(string.Format("data file: {0} has no field {1}", where, field.Name));
                data[index] = item.BaseDataTypes[index].ParseObject(Text(field.Value));
            }
            return data;
        }

        // The text form the byte parser reads: arrays one item a line, dictionaries as "key:value" lines.
        static string Text(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.String: return value.GetString();
                case JsonValueKind.Array: return string.Join("\n", value.EnumerateArray().Select(Text));
                case JsonValueKind.Object: return string.Join("\n", value.EnumerateObject().Select(p => p.Name + ":" + Text(p.Value)));
                default: return value.GetRawText();
            }
        }
    }
}
