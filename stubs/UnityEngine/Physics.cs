// Stand-in for the Unity engine (simulates nothing): rigidbodies, colliders, raycasts that hit what the finger rests on or the floor under it, named layers.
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
		const int DefaultRaycastLayers = ~(1 << 2);

		// No geometry is kept: every ray the game casts goes through the finger, so it hits the collider of the object the finger
		// rests on (if enabled, active and on a layer of the mask), at that object's position; a mask that leaves out the object's
		// layer lets the ray pass it to the floor, at the floor point under the finger (no collider).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			GameObject on = Finger.on;
			if (on == null || !on.activeInHierarchy) return false;
			if ((layerMask & (1 << on.layer)) == 0)
			{
				hitInfo = new RaycastHit { point = Finger.floorPoint };
				return true;
			}
			Collider collider = on.GetComponent<Collider>();
			if (collider == null || !collider.enabled) return false;
			hitInfo = new RaycastHit { collider = collider, point = on.transform.position };
			return true;
		}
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
