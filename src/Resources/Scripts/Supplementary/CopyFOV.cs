/*
 * Keeps this object's camera field of view equal to the assigned source camera's, checked every
 * physics step.
 */
using UnityEngine;

public class CopyFOV : MonoBehaviour
{
    [SerializeField]
    private Camera source;

    private Camera target;
    
	// init
	private void Start () 
	{
        target = GetComponent<Camera>();
	}
	
	private void FixedUpdate () 
	{
	    if (source != null)
	    {
            target.fieldOfView = source.fieldOfView;
	    }
	}
}
