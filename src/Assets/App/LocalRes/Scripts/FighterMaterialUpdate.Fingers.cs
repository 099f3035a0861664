using System.Collections.Generic;
using UnityEngine;

public partial class FighterMaterialUpdate
{
	// A hand's ten finger bones start at offset; they all follow the first one's bend.
	private void SetFingers(Transform root, List<Transform> fingers, int offset, Vector3 fingerRotation, out Vector3 outFingerRotation)
	{
		outFingerRotation = fingerRotation;
		if (fingers == null || fingers.Count < offset + 10 || fingers[offset] == null)
		{
			return;
		}
		Vector3 rotation = fingers[offset].localEulerAngles;
		if (rotation != fingerRotation)
		{
			for (int i = offset + 1; i < offset + 10; i++)
			{
				if (fingers[i] != null)
				{
					fingers[i].localEulerAngles = rotation;
				}
			}
		}
		outFingerRotation = rotation;
	}
}
