/*
 * Destroys its game object delay seconds after Start.
 */
using System;
using UnityEngine;

public class SelfDestroyer : MonoBehaviour
{
	public float delay;

	private void Start()
	{
		base.Invoke("Destroy", this.delay);
	}

	private void Destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
