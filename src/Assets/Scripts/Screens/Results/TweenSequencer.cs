using System;
using System.Collections;
using UnityEngine;

// Plays its tweens one after another, then reports the end of the sequence
public class TweenSequencer : MonoBehaviour
{
	[SerializeField]
	private UITweener[] sequence = new UITweener[0];

	public void Init(Action onFinished)
	{
		StartCoroutine(PlaySequence(onFinished));
	}

	private IEnumerator PlaySequence(Action onFinished)
	{
		foreach (UITweener tween in sequence)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
			yield return new WaitForSeconds(tween.delay + tween.duration);
		}
		if (onFinished != null)
			onFinished();
	}
}
