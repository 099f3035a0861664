using System;
using System.Collections;
using UnityEngine;

// Runs actions after a delay, for code that is not a MonoBehaviour.
public class Invoker : Singleton<Invoker>
{
	public void ExecuteAction(float delay, Action action)
	{
		StartCoroutine(ExecuteAfter(delay, action));
	}

	private IEnumerator ExecuteAfter(float delay, Action action)
	{
		yield return new WaitForSeconds(delay);
		action();
	}
}
