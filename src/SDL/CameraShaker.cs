/*
 * Shakes the camera by swapping the hierarchy. The shaker starts as the camera's child, becomes
 * its parent while the "shake" animation plays, and hands the camera back when any animation
 * finishes.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour, AnimationListener
{
	private Transform realParent;

	private Transform cameraTransform;

	private Animator anim;

	public ParticleSystem edgeGlow;

	public void Shake()
	{
		// The parent check keeps a second Shake during a shake from re-adopting the camera, which
		// would record the shaker itself as realParent.
		if (this.cameraTransform.parent != base.transform)
		{
			this.AdoptCamera();
			this.anim.SetTrigger("shake");
			this.edgeGlow.Emit(150);
		}
	}

	private void Start()
	{
		this.anim = base.GetComponent<Animator>();
		this.cameraTransform = base.transform.parent;
	}

	private void AdoptCamera()
	{
		this.realParent = this.cameraTransform.parent;
		base.transform.parent = this.realParent;
		this.cameraTransform.parent = base.transform;
	}

	private void ReturnCamera()
	{
		this.cameraTransform.parent = this.realParent;
		base.transform.parent = this.cameraTransform;
		// Snaps the camera onto its original parent's origin, dropping any offset the shake left.
		this.cameraTransform.localPosition = Vector3.zero;
	}

	public void AnimationFinished(string _name)
	{
		this.ReturnCamera();
	}
}
