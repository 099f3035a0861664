using UnityEngine;

// Button that shrinks while pressed, pops back when released and plays the click sound (unless it is an exception).
public class AnimatedButton : MonoBehaviour
{
	[SerializeField]
	private float pressedScale = 0.9f;
	[SerializeField]
	private float duration = 0.1f;

	public bool isException;

	private Vector3 normalScale = Vector3.one;

	void Awake()
	{
		normalScale = transform.localScale;
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
			TweenScale.Begin(gameObject, duration, normalScale * pressedScale);
		else
			Released();
	}

	void OnClick()
	{
		if (!isException && Singleton<AudioManager>.Instance != null)
			Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.GENERAL);
	}

	public void Released()
	{
		TweenScale.Begin(gameObject, duration, normalScale);
	}

	public void RePop()
	{
		transform.localScale = normalScale * pressedScale;
		Released();
	}
}
