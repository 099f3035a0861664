/*
 * Moves this object up every frame, copies its local position to Flames, and orients it from the
 * active arena camera's axes while clamping it inside that camera's view. It follows camera
 * switches through arenaCameraManager's CameraSwitched event, subscribing in Start and
 * unsubscribing in OnDestroy. It also rescales its grandparent by camera type.
 */
using UnityEngine;

public class ArenaDigitsHolder : MonoBehaviour
{
	[SerializeField]
	private Camera gymCam;

	[SerializeField]
	private Transform Flames;

	[SerializeField]
	private ushort minToCamera = 10;

	[SerializeField]
	private ushort maxToCamera = 15;

	[SerializeField]
	private float moveUpAmount = 0.1f;

	private void Start()
	{
		this.gymCam = Singleton<FightManager>.Instance.arenaCameraManager.activeCamera;
		Singleton<FightManager>.Instance.arenaCameraManager.CameraSwitched += this.UpdateCamera;
	}

	private void OnDestroy()
	{
		// The fight manager or its camera manager may already be gone when this object is
		// destroyed, in which case unsubscribing is skipped.
		if (Singleton<FightManager>.Instance != null && Singleton<FightManager>.Instance.arenaCameraManager != null)
		{
			Singleton<FightManager>.Instance.arenaCameraManager.CameraSwitched -= this.UpdateCamera;
		}
	}

	private void Update()
	{
		// Rises moveUpAmount world units per frame, so the speed depends on the frame rate.
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + this.moveUpAmount, base.transform.position.z);
		this.Flames.transform.localPosition = base.transform.localPosition;
		if (this.gymCam != null)
		{
			base.transform.rotation = Quaternion.LookRotation(-this.gymCam.transform.forward, -this.gymCam.transform.right);
			base.transform.Rotate(base.transform.forward, 90f, Space.World);
			Vector3 temp = this.gymCam.WorldToViewportPoint(base.transform.position);
			// The clamp keeps it within the middle 80% of the view and between minToCamera and
			// maxToCamera units deep, so a point at viewport x 1.2 and depth 30 lands at x 0.9 and
			// depth 15.
			temp.x = Mathf.Clamp(temp.x, 0.1f, 0.9f);
			temp.y = Mathf.Clamp(temp.y, 0.1f, 0.9f);
			temp.z = Mathf.Clamp(temp.z, (float)this.minToCamera, (float)this.maxToCamera);
			base.transform.position = this.gymCam.ViewportToWorldPoint(temp);
		}
	}

	public void UpdateCamera(Camera theCamera, ArenaCameras cameraType)
	{
		base.transform.parent.gameObject.SetActive(true);
		base.transform.parent.parent.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		if (cameraType == ArenaCameras.TOP)
		{
			// TOP shrinks the grandparent to 0.4 and GROUND to 0.7; any other camera keeps the
			// scale of 1 set just above.
			base.transform.parent.parent.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		}
		else if (cameraType == ArenaCameras.GROUND)
		{
			base.transform.parent.parent.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		this.gymCam = theCamera;
	}
}
