/*
 * LoginButtonPressedEvent only writes a debug log line; LoginCallback does nothing.
 */
using UnityEngine;

public class StartScript : MonoBehaviour {
	public void LoginButtonPressedEvent()
	{
		Debug.Log ("!!!!!!! 1 : ");
	}

	private void LoginCallback(bool loginValue)
	{
	}

}
