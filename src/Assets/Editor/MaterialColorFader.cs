/*
 * Blends a renderer's material colour from one colour to another at a fixed rate, then removes
 * itself.
 */
using UnityEngine;

public class MaterialColorFader : MonoBehaviour {

	[SerializeField]
	private MeshRenderer meshRenderer;
	[SerializeField]
	private Color32 fadeFrom;
	[SerializeField]
	private Color32 fadeTo;
	[SerializeField]
	private float speed;

	private float progress;

	private void Start () {
		progress = 0;
	}

	private void FixedUpdate () {
		// Progress reaches 1 after 1/speed seconds, so a speed of 0.5 fades in 2 s. Destroy(this)
		// removes only the component and leaves the final colour.
		progress += speed * Time.deltaTime;
		meshRenderer.material.color = Color32.Lerp (fadeFrom, fadeTo, progress);

		if (progress >= 1) {
			Destroy (this);
		}
	}
}
