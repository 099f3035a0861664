/*
 * Deactivates its game object on Start, so it is hidden once play begins.
 */
using UnityEngine;

public class ReferenceImage : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.SetActive(false);
	}

	private void Update()
	{
	}
}
