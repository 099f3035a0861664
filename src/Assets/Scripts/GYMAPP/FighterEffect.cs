/*
 * Destroys its own game object duration seconds after Init is called, by invoking the private
 * Destroy method.
 */
using System;
using UnityEngine;

public class FighterEffect : MonoBehaviour
{
	public float duration;

	public string bone;

	public void Init(Transform _rootBone)
	{
		base.Invoke("Destroy", this.duration);
	}

	private void Destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
