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
		string objName;
		internal bool destroyed;
		internal bool destroyQueued;
		internal bool blank;

		public virtual string name { get { return objName; } set { objName = value; } }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		#region Instantiate
		public static Object Instantiate(Object original) { return Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
				RemapFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var go = CopyHierarchy(srcGo, map);
			go.name = srcGo.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) RemapFields(pair.Key, pair.Value, map);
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

		static void RemapFields(object src, object dst, Dictionary<Object, Object> map)
		{
			// Every instance field declared below the engine base types is copied here, private
			// and non-serialized ones too, while Unity's Instantiate carries over only serialized
			// fields. The copies are made without running any constructor or field initializer, so
			// a field that isn't copied stays at its type's default.
			foreach (var f in OwnFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return o is not null && map.TryGetValue(o, out var m) ? m : v;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is object e && !e.GetType().IsValueType) na.SetValue(CopyValue(e, map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) nl.Add(CopyValue(e, map));
				return nl;
			}
			// A [Serializable] class is serialized inside its holder: the copy gets its own, pointing into the copied objects.
			if (v != null && v.GetType().IsClass && !(v is Delegate) && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Namespace?.StartsWith("System") != true)
			{
				var nv = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
				RemapFields(v, nv, map);
				return nv;
			}
			return v;
		}
		#endregion

		#region Destroy
		public static void Destroy(Object obj)
		{
			if (obj == null || obj.destroyQueued) return;
			obj.destroyQueued = true;
			PlayerLoop.destroyQueue.Add(obj);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			// A child object moves its whole root into the kept scene here, where Unity only logs
			// a warning and leaves a non-root object in its scene.
			PlayerLoop.SetScene(go.transform.root.gameObject, SceneManagement.SceneManager.dontDestroyScene);
		}
		#endregion

		#region Find
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindAll(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindAll(typeof(T)).Cast<T>().ToArray(); }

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

	public class ScriptableObject : Object { }
}
