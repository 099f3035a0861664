// Stand-in for the Unity engine (simulates nothing): rigidbodies, colliders, raycasts that always miss, named layers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component { public bool isKinematic { get; set; } }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider { }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i < 0 && !string.IsNullOrEmpty(layerName) && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
			return i;
		}
	}
}
