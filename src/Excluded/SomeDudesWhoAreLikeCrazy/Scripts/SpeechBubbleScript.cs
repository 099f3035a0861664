/*
 * Shows a text bubble whose life runs on animation callbacks. After "wobPop" finishes, it waits
 * lifetime seconds, triggers "dissipate", and destroys itself when that animation reports
 * finished.
 */
using System;
using UnityEngine;

public class SpeechBubble_Script : MonoBehaviour, AnimationListener
{
	public UILabel label;

	private float lifetime;

	public void Init(string _text, float _duration, Vector3 _pos, bool _flip)
	{
		this.label.text = _text;
		this.lifetime = _duration;
		base.transform.localPosition = _pos;
		// Flipping turns the bubble 180 degrees about Z and turns the label back by -180, so the
		// text still reads upright.
		if (_flip)
		{
			base.transform.Rotate(new Vector3(0f, 0f, 180f));
			this.label.transform.Rotate(new Vector3(0f, 0f, -180f));
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Dissipate()
	{
		base.GetComponent<Animator>().SetTrigger("dissipate");
	}

	private void Destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void AnimationFinished(string _name)
	{
		if (_name.Equals("wobPop"))
		{
			base.Invoke("Dissipate", this.lifetime);
		}
		else if (_name.Equals("dissipate"))
		{
			this.Destroy();
		}
	}
}
