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
	static GameObject mSelected;

	// The object last pressed; a change tells the old one OnSelect(false) and the new one OnSelect(true).
	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject before = mSelected;
			mSelected = value;
			if (before != null) Notify(before, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	// Delivers an event (e.g. "OnClick") to an active object as a touch on it would.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		var before = currentTouch;
		currentTouch = new MouseOrTouch { pos = Input.mousePosition };
		try { go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver); }
		finally { currentTouch = before; }
	}
}
