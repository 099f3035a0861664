/*
 * Keeps this object's size tied to a camera every frame. Init stores the camera's starting
 * orthographic size and the object's starting scale, and LateUpdate retries it until a camera is
 * set. Orthographic cameras scale the object in proportion to zoom; other cameras set a uniform
 * scale from distance, clamped between minScale and maxScale.
 */
using UnityEngine;

public class ScaleToCamera : MonoBehaviour {

	[SerializeField]
	private float scaleKoef = 0.1f;

	[SerializeField]
	private float minScale = 0.1f;

	[SerializeField]
	private float maxScale = 1.0f;

	private float orthoOrg;
	private float orthoCurr;
	private Vector3 scaleOrg;

    private bool isInited;

    public Camera theCamera;


    void Start() {
		Init();
	}

    private void Init()
    {
        if (theCamera == null)
        {
            return;
        }
        orthoCurr = orthoOrg = theCamera.orthographicSize;
        scaleOrg = transform.localScale;
        isInited = true;
    }

	void LateUpdate () {
	    if (theCamera == null)
        {
            return;
        }
        if (!isInited)
        {
            Init();
        }

        if (theCamera.orthographic) {
			float dfCameraDelta = Mathf.Abs (orthoCurr - theCamera.orthographicSize);
			// Zoom changes of 0.1 or less are ignored. Scale always comes from the stored
			// originals, so steps don't compound: size 5 to 10 doubles scaleOrg.
			if (dfCameraDelta>0.1f) {
				orthoCurr = theCamera.orthographicSize;
				transform.localScale = scaleOrg  * orthoCurr / orthoOrg;
			}
		} else {
			// Example: distance 20 × 0.1 gives 2, which the clamp below cuts to 1.
			float newScale = (theCamera.transform.position - transform.position).magnitude * scaleKoef;
			if(newScale < minScale) {
				newScale = minScale;
			}
			if(newScale > maxScale) {
				newScale = maxScale;
			}
			transform.localScale = new Vector3(newScale, newScale, newScale);
		}
	}
}
