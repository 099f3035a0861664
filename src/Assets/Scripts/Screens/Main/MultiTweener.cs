/*
 * Drives every UITweener under this object at once: toggling each one's direction, restarting each
 * forward from the beginning, or toggling, playing reverse and resetting each.
 */
using UnityEngine;

public class MultiTweener : MonoBehaviour
{
	public void TweenAll()
	{
		foreach (UITweener ut in GetComponentsInChildren<UITweener>())
		{
			ut.Toggle();
		}
	}

	public void TweenAllForward()
	{
		foreach (UITweener ut in GetComponentsInChildren<UITweener>())
		{
			ut.ResetToBeginning();
			ut.PlayForward();
		}
	}

	public void TweenAllReverse()
	{
		foreach (UITweener ut in GetComponentsInChildren<UITweener>())
		{
			ut.Toggle();
			ut.PlayReverse();
			ut.ResetToBeginning();
		}
	}
}
