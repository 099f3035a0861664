/*
 * Jumps instantly to one mixer snapshot, then blends to another after a delay.
 */
using UnityEngine.Audio;
using UnityEngine;


public class SnapshotSwitcher : MonoBehaviour {

	[SerializeField]
	private AudioMixerSnapshot from;
	[SerializeField]
	private AudioMixerSnapshot to;
	[SerializeField]
	private float duration;
	[SerializeField]
	private float startDelay;

	private void Start () {
		from.TransitionTo (0);
		// Invoke looks the method up by name, so renaming Transition breaks the delayed call.
		Invoke ("Transition", startDelay);
	}

	private void Transition () {
		to.TransitionTo (duration);
	}
}
