/*
 * Turns a world-space UI object once to match the gym camera rig's rotation, after the camera
 * appears, with per-axis locks and an optional half turn.
 */
using UnityEngine;
using System.Collections;

public class WorldUIcamFinder : MonoBehaviour
{
    [SerializeField]
    private bool lockX;

    [SerializeField]
    private bool lockY;

    [SerializeField]
    private bool lockZ;

    [SerializeField]
    private bool invert = true;

    void Start()
    {
        StartCoroutine(FindCam());
    }

    IEnumerator FindCam()
    {
        //wait until camera is spawned in the game
        while (GameObject.FindGameObjectWithTag("GymCamera") == null)
        {
            // Polls every 0.01 seconds until an object tagged GymCamera exists.
            yield return new WaitForSeconds(0.01f);
        }
        GameObject go = GameObject.FindGameObjectWithTag("GymCamera");

        Transform t = null;
        // Uses the tagged object's parent, or its grandparent when the parent has a Camera and the
        // grandparent does not.
        if (go.transform.parent.GetComponent<Camera>() == null)
            t = go.transform.parent;
        else if (go.transform.parent.parent.GetComponent<Camera>() == null)
            t = go.transform.parent.parent;

        // Locked axes keep this object's own angle; the others copy the chosen transform.
        transform.localEulerAngles = new Vector3(lockX ? transform.localEulerAngles.x : t.localEulerAngles.x,
                                                 lockY ? transform.localEulerAngles.y : t.localEulerAngles.y,
                                                 lockZ ? transform.localEulerAngles.z : t.localEulerAngles.z);
        if (invert)
        {
            // Invert adds a 180-degree turn about the local y axis.
            transform.Rotate(0, 180, 0);
        }
    }
}
