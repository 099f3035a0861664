// Stand-in for the Unity engine (simulates nothing): rigidbodies, colliders, raycasts that always miss, named layers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component { public bool isKinematic { get; set; } }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value { get; set; }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int i) { return new LayerMask { value = i }; }
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i < 0 && !string.IsNullOrEmpty(layerName) && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
			return i;
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
	}
}
