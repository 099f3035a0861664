/*
 * Renders the attached camera once after delay seconds, and again each time the C key is released.
 */
using UnityEngine;

public class RenderOnce : MonoBehaviour
{
	public float delay;

	private void Start()
	{
		base.Invoke("Render", this.delay);
	}

	private void Render()
	{
		base.GetComponent<Camera>().Render();
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.C))
		{
			this.Render();
		}
	}
}
