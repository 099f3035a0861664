/*
 * Each frame, copies the local rotation of two master finger joints onto every listed slave joint,
 * so one posed finger drives the rest.
 */
using UnityEngine;

public class FingerRotator : MonoBehaviour {

	[SerializeField]
	private Transform masterFingersFirstJoint;
	[SerializeField]
	private Transform masterFingersSecondJoint;
	
	[SerializeField]
	private Transform[] slaveFingersFirstJoints;
	[SerializeField]
	private Transform[] slaveFingersSecondJoints;
	

	/// <summary>
	/// LateUpdate runs after Update and animation, so the slaves copy the master's final pose for
	/// this frame.
	/// </summary>
	void LateUpdate()
	{
		foreach(Transform a in slaveFingersFirstJoints)
		{
			a.localEulerAngles = masterFingersFirstJoint.localEulerAngles;
		}
		foreach(Transform b in slaveFingersSecondJoints)
		{
			b.localEulerAngles = masterFingersSecondJoint.localEulerAngles;
		}
	}

}
