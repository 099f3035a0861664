// Stand-in for the Unity engine: GameObject, Component and Behaviour, with blank placeholders for serialized references.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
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
		public Component GetComponentInParent(Type type)
		{
			for (var t = trans; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponentRaw(type);
				if (c != null) return c;
			}
			return null;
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
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return PlayerLoop.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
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
		const int MaxDepth = 3;
		[ThreadStatic] static int depth;

		internal static bool CanCreate(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.ContainsGenericParameters && !typeof(Transform).IsAssignableFrom(t) && Creatable(t);
		}

		static bool Creatable(Type t)
		{
			return !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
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
			if (depth >= MaxDepth || c.go == null) return;
			depth++;
			try
			{
				foreach (var f in Object.OwnFields(c.GetType()))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector))) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					// Unity deserializes a serialized array or list as an empty one, never null.
					if (f.GetValue(c) == null && (f.FieldType.IsSZArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
						f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
					// An array of assets (clips, textures...) holds one blank asset, so code that picks one from it finds one.
					Type element = f.FieldType.IsSZArray ? f.FieldType.GetElementType() : null;
					if (element != null && typeof(Object).IsAssignableFrom(element) && !typeof(Component).IsAssignableFrom(element) && element != typeof(GameObject)
						&& ((Array)f.GetValue(c)).Length == 0 && Make(element, f.Name, c.go) is Object asset)
					{
						var one = Array.CreateInstance(element, 1);
						one.SetValue(asset, 0);
						f.SetValue(c, one);
					}
					if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
					if (f.GetValue(c) is Object cur && cur != null) continue;
					var value = Make(f.FieldType, f.Name, c.go);
					if (value != null) f.SetValue(c, value);
				}
			}
			finally { depth--; }
		}

		static Object Make(Type t, string name, GameObject owner)
		{
			if (t == typeof(GameObject) || t == typeof(Transform))
			{
				var child = Child(name, owner);
				return t == typeof(GameObject) ? child : child.transform;
			}
			if (typeof(Component).IsAssignableFrom(t))
			{
				if (!CanCreate(t)) return null;
				return Child(name, owner).AddComponent(t);
			}
			return t == typeof(Object) ? null : Asset(t, name);
		}

		static GameObject Child(string name, GameObject owner)
		{
			var g = new GameObject(name, false);
			g.blank = true;
			g.sceneInfo = owner.sceneInfo;
			g.transform.SetParentRaw(owner.transform, false);
			return g;
		}
	}
}
