/*
 * Init runs a timed sequence. The fog starts with "prep"; after fogTime comes "ace" and the fog
 * stops. After callbackTime the revival action runs, and after aceTime "ace2" fires.
 */
using System;
using System.Collections;
using UnityEngine;

public class AceDirector : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem theFog;

	public float fogTime;

	[SerializeField]
	private Animator anim;

	public float aceTime;

	private Action revivalAction;

	public float callbackTime;

	public void Init(Action _rev)
	{
		this.revivalAction = _rev;
		base.StartCoroutine(this.Animate());
	}

	private IEnumerator Animate()
	{
		ParticleSystemExtension.EnableEmission(this.theFog, true);
		this.anim.SetTrigger("prep");
		yield return new WaitForSeconds(this.fogTime);
		this.anim.SetTrigger("ace");
		ParticleSystemExtension.EnableEmission(this.theFog, false);
		yield return new WaitForSeconds(this.callbackTime);
		// The action is optional; a null one only skips straight to the final wait.
		if (this.revivalAction != null)
		{
			this.revivalAction();
		}
		yield return new WaitForSeconds(this.aceTime);
		this.anim.SetTrigger("ace2");
		yield break;
	}
}
