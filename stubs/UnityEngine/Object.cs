// Stand-in for the Unity engine: the object model (Object, Instantiate as a deep copy, Destroy at the end of the frame, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{

	public class Object
	{
		static int nextId;
		int instanceId;
		string objName;
		internal bool destroyed;
		internal bool destroyQueued;
		internal bool blank;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { if (instanceId == 0) instanceId = System.Threading.Interlocked.Increment(ref nextId); return instanceId; }
		public override int GetHashCode() { return GetInstanceID(); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal bool Alive => !destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		#region Instantiate
		public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position, rotation); }

		static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = (Object)CloneFields(original, new Dictionary<Object, Object>(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var go = CopyHierarchy(srcGo, map);
			go.name = srcGo.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) RemapFields(pair.Key, pair.Value, map);
			Transform t = go.transform;
			if (parent != null) t.SetParentRaw(parent, worldStays && !position.HasValue);
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			go.blank = srcGo.blank;
			PlayerLoop.Activate(go);
			return original is GameObject ? go : map[original];
		}

		static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.blank = src.blank;
			go.tag = src.tag; go.layer = src.layer;
			go.SetActiveRaw(src.activeSelf);
			map[src] = go;
			var st = src.transform; var t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[st] = t;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType());
				map[c] = nc;
				go.AttachRaw(nc);
				if (c is Behaviour b) ((Behaviour)nc).enabledRaw = b.enabledRaw;
				if (nc is MonoBehaviour mb) PlayerLoop.behaviours.Add(mb);
			}
			foreach (Transform child in st.children.ToArray())
			{
				var cg = CopyHierarchy(child.gameObject, map);
				cg.transform.SetParentRaw(t, false);
			}
			return go;
		}

		internal static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(object);
		}

		internal static IEnumerable<FieldInfo> OwnFields(Type t)
		{
			for (; t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static object CloneFields(object src, Dictionary<Object, Object> map, bool create)
		{
			var dst = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(src.GetType());
			RemapFields(src, dst, map);
			return dst;
		}

		static void RemapFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (var f in OwnFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return o is not null && map.TryGetValue(o, out var m) ? m : v;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e) na.SetValue(CopyValue(e, map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) nl.Add(e is Object ? CopyValue(e, map) : e);
				return nl;
			}
			return v;
		}
		#endregion

		#region Destroy
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t > 0f) { PlayerLoop.DestroyLater(obj, Time.time + t); return; }
			if (obj.destroyQueued) return;
			obj.destroyQueued = true;
			PlayerLoop.destroyQueue.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (obj == null) return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			PlayerLoop.SetScene(go.transform.root.gameObject, SceneManagement.SceneManager.dontDestroyScene);
		}
		#endregion

		#region Find
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindAll(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindAll(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type) { return FindAll(type).ToArray(); }

		static IEnumerable<Object> FindAll(Type type)
		{
			foreach (var go in PlayerLoop.gameObjects.ToArray())
			{
				if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (var c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}
		#endregion
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			PlayerLoop.SendMessageTo(so, "Awake");
			PlayerLoop.SendMessageTo(so, "OnEnable");
			return so;
		}
	}
}
