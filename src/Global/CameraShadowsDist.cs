/*
 * Every 30 frames, or every frame while zooming is set, sets the global shadow distance to the
 * active camera's distance from shadowsDistPoint plus 10. A camera 40 units away gives 50.
 */
using UnityEngine;

public class CameraShadowsDist : MonoBehaviour 
{
	public Camera ActiveCamera {get;set;} 

	public Color cameraDebugLineColor = Color.yellow;
	public Vector3 shadowsDistPoint = Vector3.zero;

	private const int everyFrameUpdate = 30;
	private const int shadowAddDist = 10;

	private int currentFrame;

	private bool zooming;

	void Awake()
	{
		// Falls back to a Camera on this object when none has been assigned.
		if (ActiveCamera == null) 
		{
			ActiveCamera = GetComponent<Camera>();
		}
	}

	void Update () 
	{
		if (ActiveCamera == null) 
		{
			return;
		}

		currentFrame++;

		if (currentFrame >= everyFrameUpdate || zooming) 
		{
			currentFrame = 0;

			UpdateDist();
		}
	}

	public void ReceiveZoomInput (bool zoom)
	{
		zooming = zoom;
	}

	private void UpdateDist()
	{
		if (ActiveCamera == null) 
		{
			return;
		}


		var dist = Vector3.Distance(ActiveCamera.gameObject.transform.position, shadowsDistPoint) + shadowAddDist;
		QualitySettings.shadowDistance = dist;
	}

	private void OnDrawGizmos()
	{
		if (ActiveCamera == null) 
		{
			return;
		}
		
		Gizmos.color = cameraDebugLineColor;
		// Draws the measured span in the editor.
		Gizmos.DrawLine (ActiveCamera.transform.position, shadowsDistPoint);
	}
}
