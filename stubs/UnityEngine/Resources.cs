// Stand-in for the Unity engine: Resources read from folders named Resources under src/ (text and bytes as TextAsset, a .prefab as JSON of its components' fields, tag and children; a missing text is null, another missing asset a blank one), AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data = new byte[0];
		public TextAsset() { }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
		public byte[] bytes => data;
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static List<string> roots;
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		internal static void Clear() { roots = null; loaded.Clear(); }

		static List<string> Roots()
		{
			if (roots != null) return roots;
			roots = new List<string>();
			if (Directory.Exists(Player.ResourcesRoot))
				roots.AddRange(Directory.EnumerateDirectories(Player.ResourcesRoot, "Resources", SearchOption.AllDirectories));
			return roots;
		}

		static bool IsAssetFile(string f) { var e = Path.GetExtension(f); return e != ".cs" && e != ".meta"; }

		static string FindFile(string path)
		{
			foreach (var r in Roots())
			{
				var full = Path.Combine(r, path);
				var dir = Path.GetDirectoryName(full);
				if (!Directory.Exists(dir)) continue;
				var f = Directory.EnumerateFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault(IsAssetFile);
				if (f != null) return f;
			}
			return null;
		}

		static Object FromFile(string file, Type type)
		{
			var name = Path.GetFileNameWithoutExtension(file);
			Object o;
			if (type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(File.ReadAllBytes(file));
			else if (type.IsAssignableFrom(typeof(Texture2D))) { var t = new Texture2D(2, 2); t.LoadImage(File.ReadAllBytes(file)); o = t; }
			else if (type == typeof(GameObject) && Path.GetExtension(file) == ".prefab") o = PrefabFile(file);
			else return null;
			o.name = name;
			return o;
		}

		static Object Blank(Type type, string name)
		{
			// Text and bytes are files that this tree holds when they exist: one that isn't here is missing, as in Unity.
			if (type == typeof(TextAsset)) return null;
			if (type == typeof(Object) || type == typeof(GameObject)) return Prefab(name);
			if (typeof(Component).IsAssignableFrom(type))
				return Placeholders.CanCreate(type) ? Prefab(name).AddComponent(type) : Prefab(name).transform;
			return Placeholders.Asset(type, name);
		}

		// A prefab written as JSON: its components by class name, each with the values of its serialized fields (a reference to an object
		// of the prefab is the path of a child); "tag" its tag; a path of child objects ("Grid/coach1") holds that child's, written the same way.
		static GameObject PrefabFile(string file)
		{
			var go = Prefab(Path.GetFileNameWithoutExtension(file));
			PrefabObject(go, Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file)));
			return go;
		}

		static void PrefabObject(GameObject go, Newtonsoft.Json.Linq.JObject components)
		{
			foreach (var component in components.Properties())
			{
				var type = Type.GetType(component.Name + ", Assembly-CSharp");
				if (component.Name == "tag") go.tag = (string)component.Value;
				else if (type == null) PrefabObject(go.transform.Find(component.Name).gameObject, (Newtonsoft.Json.Linq.JObject)component.Value);
				else Newtonsoft.Json.JsonConvert.PopulateObject(component.Value.ToString(), go.AddComponent(type),
					new Newtonsoft.Json.JsonSerializerSettings { Converters = { new ChildReference(go) } });
			}
		}

		sealed class ChildReference : Newtonsoft.Json.JsonConverter
		{
			readonly GameObject holder;
			public ChildReference(GameObject holder) { this.holder = holder; }
			public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t); }
			public override bool CanWrite => false;
			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) { throw new NotSupportedException(); }
			public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type t, object existing, Newtonsoft.Json.JsonSerializer serializer)
			{
				var child = holder.transform.Find((string)reader.Value);
				if (child == null || t == typeof(Transform)) return child;
				return t == typeof(GameObject) ? child.gameObject : (object)child.gameObject.GetComponent(t);
			}
		}

		internal static GameObject Prefab(string name)
		{
			var go = new GameObject(name, false);
			go.sceneInfo = null;
			go.blank = true;
			return go;
		}

		// Unity hands the asset stored at the path, whatever its type; a missing one is blank of the type that the caller casts it to.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Object Load(string path)
		{
			var cast = GameCode.CastOfResult(new StackFrame(1), MethodBase.GetCurrentMethod());
			return Load(path, cast != null && typeof(Object).IsAssignableFrom(cast) ? cast : typeof(Object));
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			var key = (path, systemTypeInstance);
			if (loaded.TryGetValue(key, out var o) && o != null) return o;
			var file = FindFile(path);
			o = (file != null ? FromFile(file, systemTypeInstance) : null) ?? Blank(systemTypeInstance, Path.GetFileName(path));
			loaded[key] = o;
			return o;
		}

		public static Object GetBuiltinResource(Type type, string path) { return Blank(type, path); }
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
	}

	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
