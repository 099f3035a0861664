/*
 * When a tween finishes, turns the particle object on and reverses the alpha tween's direction.
 */
using UnityEngine;

public class ResultReward : MonoBehaviour
{
	[SerializeField]
	private GameObject particles;
	[SerializeField]
	private TweenAlpha alphaTweener;

	public void TweenFinished()
	{
		particles.SetActive(true);
		alphaTweener.Toggle();
	}
}
