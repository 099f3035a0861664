/*
 * Turns a press and release on this object's collider into a click for the nearest ColliderParent
 * on this object or above it. LateUpdate marks a press when CheckSelection's raycast hits this
 * object. On release it clicks only if the camera is not moving and the ray still hits it.
 */
using UnityEngine;
using Obravel.Logger;

public class WorldUIcollider : MonoBehaviour
{
	private bool isPressed = false;

	public Vector3 touchOffset = Vector3.up;

	void OnClick()
	{
		GetComponentInParent<ColliderParent>().ListenToClick();
	}

	void LateUpdate()
	{
		if(Input.GetMouseButtonDown(0) && CheckSelection())
		{
			Log.i("[WorldUIcollider] Pressed");
			isPressed = true;
		}

		if(Input.GetMouseButtonUp(0) && isPressed)
		{
			if(!GymDesignManager.Instance.CameraManager.isMoving && CheckSelection())
			{
				OnClick();
			}
			Log.i("[WorldUIcollider] Released");
			isPressed = false;

		}

	}

	public void InitTouchPoint()
	{
		touchOffset = Vector3.zero;
	}

	/// <summary>
	/// Moves the transform to the hit point to read that point in parent space, then puts it back.
	/// For example, local (2,0,3) and a hit at local (2.5,1,2) give an offset of (0.5,0,-1).
	/// </summary>
	private void UpdateTouchPoint(Vector3 point)
	{
		var oldpos = transform.localPosition;
		transform.position = point;
		touchOffset = transform.localPosition - oldpos;
		touchOffset.y = 0f;
		transform.localPosition = oldpos;
	}

	public  void StopClick() {
		touchOffset = Vector3.up;
	}

	private bool CheckSelection()
	{
		if(GymDesignManager.Instance.CameraManager.Camera == null)
		{
			return false;
		}
		Ray ray = GymDesignManager.Instance.CameraManager.Camera.ScreenPointToRay(Input.mousePosition);

		//if touching second ui block
		if (UICamera.currentTouch != null && UICamera.currentTouch.pos.y < 200f)
		{
			return false;
		}

		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			if(hit.collider.gameObject == gameObject)
			{
				UpdateTouchPoint(hit.point);
				return true;
			}
		}
		return false;
	}
}
