// Stand-in for NGUI (renders nothing): UICamera, which hands events to UI objects by message; there are no real touches.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	// The touch being handled, only while an event is delivered.
	public static MouseOrTouch currentTouch;
	public static GameObject selectedObject;

	// Delivers an event (e.g. "OnClick") to an active object as a touch on it would.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		var before = currentTouch;
		currentTouch = new MouseOrTouch { pos = Input.mousePosition };
		selectedObject = go;
		try { go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver); }
		finally { currentTouch = before; }
	}
}
