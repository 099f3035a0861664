// Stand-in for the Unity engine: GameObject, Component and Behaviour, with blank placeholders for serialized references.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Only DontRequireReceiver exists in this stub; Unity's enum also has RequireReceiver, with
	/// the value 0.
	/// </summary>
	public enum SendMessageOptions { DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		Transform trans;
		bool active = true;
		internal SceneInfo sceneInfo;
		string objTag = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool _)
		{
			this.name = name;
			sceneInfo = SceneManager.activeScene;
			trans = new Transform();
			AttachRaw(trans);
			PlayerLoop.gameObjects.Add(this);
		}

		internal void AttachRaw(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public GameObject gameObject => this;
		public Transform transform => trans;
		public int layer { get; set; }
		/// <summary>
		/// This stub accepts any string as a tag, while Unity throws when the tag is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag { get { return objTag; } set { objTag = value; } }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy);
		internal bool isAsset => sceneInfo == null;
		public bool CompareTag(string t) { return objTag == t; }

		internal void SetActiveRaw(bool value) { active = value; }
		public void SetActive(bool value)
		{
			if (active == value) return;
			PlayerLoop.ChangeActivation(this, () => active = value);
		}

		#region Components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return trans;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!rc.m_Type0.IsAbstract && GetComponentRaw(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			AttachRaw(c);
			// Unity's AddComponent leaves unassigned serialized references null, but this stub
			// fills them with blank placeholder objects, which are children, components or assets.
			Placeholders.Fill(c);
			PlayerLoop.Added(c);
			return c;
		}

		internal Component GetComponentRaw(Type type)
		{
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		internal Component GetOrBlank(Type type)
		{
			var c = GetComponentRaw(type);
			// On a blank object, a missing component is added here, so GetComponent can return a
			// new component where Unity would return null.
			if (c == null && blank && Placeholders.CanCreate(type)) c = AddComponent(type);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetOrBlank(typeof(T)); }
		public Component GetComponent(Type type) { return GetOrBlank(type); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type)
		{
			// A blank placeholder holds a few of the engine's own components (audio sources...) that a prefab's code takes by index.
			if (blank && GetComponentRaw(type) == null && Placeholders.CanCreate(type) && !typeof(MonoBehaviour).IsAssignableFrom(type) && type.Namespace == "UnityEngine")
				for (int i = 0; i < 3; i++) AddComponent(type);
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var c = Walk(includeInactive).SelectMany(g => g.components).FirstOrDefault(x => !x.destroyed && type.IsInstanceOfType(x));
			if (c == null && blank && Placeholders.CanCreate(type)) c = AddComponent(type);
			return c;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Walk(includeInactive).SelectMany(g => g.components).Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		/// <summary>
		/// This stub walks the parents whether they are active or not, while Unity's
		/// GetComponentInParent skips inactive objects unless includeInactive is set.
		/// </summary>
		public Component GetComponentInParent(Type type)
		{
			for (var t = trans; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponentRaw(type);
				if (c != null) return c;
			}
			// A blank placeholder stands where the prefab would have the component above it.
			return blank && Placeholders.CanCreate(type) ? AddComponent(type) : null;
		}

		internal IEnumerable<GameObject> Walk(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in trans.children.ToArray())
				foreach (var g in c.gameObject.Walk(includeInactive)) yield return g;
		}
		#endregion

		#region Messages
		/// <summary>
		/// This stub ignores the options argument, so a message that no method receives passes
		/// silently, where Unity given RequireReceiver would log an error.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) PlayerLoop.SendMessageTo(mb, methodName, value);
		}
		#endregion

		#region Find
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				bool rooted = name.StartsWith("/");
				var parts = name.Trim('/').Split('/');
				foreach (var go in PlayerLoop.SceneObjects())
				{
					if (go.trans.parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
					var t = parts.Length == 1 ? go.trans : go.trans.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				if (rooted) return null;
				foreach (var go in PlayerLoop.SceneObjects())
				{
					if (!go.activeInHierarchy || go.name != parts[0]) continue;
					var t = go.trans.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return PlayerLoop.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GameObject FindGameObjectWithTag(string tag) { return Tagged(tag, new StackFrame(1), MethodBase.GetCurrentMethod()).FirstOrDefault(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Tagged(tag, new StackFrame(1), MethodBase.GetCurrentMethod()); }

		// Tags are scene data: with no object tagged so, the tag stands on the objects that carry the component the caller takes from what it finds.
		static GameObject[] Tagged(string tag, StackFrame caller, MethodBase callee)
		{
			var found = PlayerLoop.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
			var taken = found.Length > 0 ? null : GameCode.ComponentTakenFromResult(caller, callee);
			return taken == null ? found : PlayerLoop.SceneObjects().Where(g => g.activeInHierarchy && g.GetComponentRaw(taken) != null).ToArray();
		}
		#endregion

		internal override void DestroyNow()
		{
			if (destroyed) return;
			PlayerLoop.DestroyGameObject(this);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get { return go?.name; } set { if (go != null) go.name = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is Transform) { go?.DestroyNow(); return; }
			PlayerLoop.DestroyComponent(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledRaw = true;
		public bool enabled
		{
			get { return enabledRaw; }
			set
			{
				if (enabledRaw == value) return;
				enabledRaw = value;
				if (this is MonoBehaviour mb && !destroyed && go != null && go.activeInHierarchy && !go.isAsset)
				{
					if (value) PlayerLoop.Enable(mb); else PlayerLoop.Disable(mb);
				}
			}
		}
		public bool isActiveAndEnabled => enabledRaw && go != null && go.activeInHierarchy;
	}

	static class Placeholders
	{
		// How deep placeholders of the game's own components nest (a screen, the widget holders in it, theirs); the engine's and NGUI's
		// components don't count, their fields end in a few widgets. A prefab counts from its own root.
		const int MaxDepth = 3;
		// A serialized array holds ten blank elements: the most that a user indexes (DamageQuadNumbersDisplayer picks its digit textures
		// by damage % 10); the five tier stars, six talent slots, seven LinkDevice views and three digit quads fit in.
		const int ArrayLength = 10;
		[ThreadStatic] static int depth;
		static readonly Dictionary<FieldInfo, GameObject> prefabs = new Dictionary<FieldInfo, GameObject>();

		internal static void Clear() { prefabs.Clear(); }

		internal static bool CanCreate(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.ContainsGenericParameters && !typeof(Transform).IsAssignableFrom(t) && Creatable(t);
		}

		static bool Creatable(Type t)
		{
			return !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		// A class whose fields Unity serializes inside the field that holds it (and never leaves null).
		static bool Serializable(Type t)
		{
			return t.IsClass && !t.IsArray && !t.IsGenericType && t.Namespace?.StartsWith("System") != true && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(t) && Creatable(t);
		}

		// A blank asset (clip, texture...) of a type that can be created.
		internal static Object Asset(Type t, string name)
		{
			if (!Creatable(t)) return null;
			var asset = (Object)Activator.CreateInstance(t, true);
			asset.name = name;
			asset.blank = true;
			return asset;
		}

		internal static void Fill(Component c)
		{
			bool counts = c.GetType().Assembly != typeof(Placeholders).Assembly;
			if (c.go == null || counts && depth >= MaxDepth) return;
			if (counts) depth++;
			try { FillFields(c, Object.OwnFields(c.GetType()), () => c.go, 0); }
			finally { if (counts) depth--; }
		}

		static void FillFields(object target, IEnumerable<FieldInfo> fields, Func<GameObject> holder, int nesting)
		{
			foreach (var f in fields)
			{
				if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector))) continue;
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				Type t = f.FieldType;
				object value = f.GetValue(target);
				if (t.IsSZArray)
				{
					if (value == null || ((Array)value).Length == 0) f.SetValue(target, BlankArray(f, holder));
				}
				// Unity deserializes a list as an empty one, never null.
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					if (value == null) f.SetValue(target, Activator.CreateInstance(t));
				}
				else if (typeof(Object).IsAssignableFrom(t))
				{
					if (value is Object cur && cur != null) continue;
					var made = Reference(f, holder);
					if (made != null) f.SetValue(target, made);
				}
				else if (nesting < MaxDepth && Serializable(t))
				{
					if (value == null) f.SetValue(target, value = Activator.CreateInstance(t, true));
					GameObject container = null;
					FillFields(value, AllFields(t), () => container ??= Child(f.Name, holder()), nesting + 1);
				}
			}
		}

		static IEnumerable<FieldInfo> AllFields(Type t)
		{
			for (; t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		// Arrays of objects or enum values get their blank elements, amounts (floats) that go with them zeros; others stay empty,
		// as Unity deserializes them.
		static Array BlankArray(FieldInfo f, Func<GameObject> holder)
		{
			Type element = f.FieldType.GetElementType();
			bool objects = typeof(Object).IsAssignableFrom(element);
			var array = Array.CreateInstance(element, objects || element.IsEnum || element == typeof(float) ? ArrayLength : 0);
			for (int i = 0; objects && i < array.Length; i++)
			{
				var blank = Make(element, f.Name, holder, false);
				if (blank == null) return Array.CreateInstance(element, 0);
				array.SetValue(blank, i);
			}
			return array;
		}

		// A prefab (a field named ...Prefab) is a blank prefab asset, out of the scene; a field that the type's own code fills with an
		// object it makes stays empty; a popup stands hidden until the code shows it.
		static Object Reference(FieldInfo f, Func<GameObject> holder)
		{
			if (f.Name.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase)) return Prefab(f);
			if (GameCode.MadeByCode(f)) return null;
			if (GameCode.ParentReached(f)) { var owner = holder; holder = () => Child(f.Name, owner()); }
			return Make(f.FieldType, f.Name, holder, f.Name.EndsWith("Popup"));
		}

		static Object Prefab(FieldInfo f)
		{
			Type t = f.FieldType;
			if (!prefabs.TryGetValue(f, out var go))
			{
				prefabs[f] = go = Resources.Prefab(f.Name);
				int outer = depth;
				depth = 0;
				try { if (CanCreate(t)) go.AddComponent(t); }
				finally { depth = outer; }
			}
			if (t == typeof(GameObject)) return go;
			return t == typeof(Transform) ? go.transform : go.GetComponentRaw(t);
		}

		static Object Make(Type t, string name, Func<GameObject> owner, bool hidden)
		{
			if (t == typeof(GameObject) || t == typeof(Transform))
			{
				var child = Child(name, owner(), hidden);
				return t == typeof(GameObject) ? child : child.transform;
			}
			if (typeof(Component).IsAssignableFrom(t))
			{
				if (!CanCreate(t)) return null;
				return Child(name, owner(), hidden).AddComponent(t);
			}
			return t == typeof(Object) ? null : Asset(t, name);
		}

		internal static GameObject Child(string name, GameObject owner, bool hidden = false)
		{
			var g = new GameObject(name, false);
			g.blank = true;
			g.sceneInfo = owner.sceneInfo;
			g.SetActiveRaw(!hidden);
			g.transform.SetParentRaw(owner.transform, false);
			return g;
		}
	}
}
