// Stand-in for NGUI (renders nothing): NGUITools helpers for making, activating and clearing UI objects.
using UnityEngine;

public static class NGUITools
{
	// An instance of the prefab as a child of the parent, at its origin, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = Object.Instantiate(prefab) as GameObject;
		if (go == null) return null;
		go.name = prefab.name;
		if (parent != null)
		{
			var t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	// Activates the object; if all its children are inactive (the old nested scheme), they are activated too.
	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i)
			Activate(t.GetChild(i));
	}

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount != 0)
		{
			var child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}

	public static T GetOrAddComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		return comp != null ? comp : go.AddComponent<T>();
	}

	public static T GetOrAddComponent<T>(this Component c) where T : Component
	{
		return c.gameObject.GetOrAddComponent<T>();
	}
}
