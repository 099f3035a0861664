/*
 * Shows a portrait with a timed message and runs the callback when the message's duration ends;
 * Feed swaps the text and restarts that timer. Appear and Vanish drive the animator, and Vanish
 * deactivates the object half a second later.
 */
using System;
using UnityEngine;

public class BobScript : MonoBehaviour
{
	[SerializeField]
	private UILabel messageLabel;

	[SerializeField]
	private UISprite portraitSprite;

	private Action myCallback;

	private BobData bobData;

	public void Init(BobData bobData, Action _callback, string _spriteName)
	{
		this.messageLabel.text = bobData.message;
		this.portraitSprite.spriteName = _spriteName;
		this.myCallback = _callback;
		// CancelInvoke without arguments drops every pending Invoke on this script, including a
		// Hide scheduled by Vanish and the previous message's timer.
		base.CancelInvoke();
		base.Invoke("MessageDone", bobData.duration);
	}

	public void Feed(BobData bobData)
	{
		this.messageLabel.text = bobData.message;
		base.CancelInvoke();
		base.Invoke("MessageDone", bobData.duration);
	}

	private void MessageDone()
	{
		if (this.myCallback != null)
		{
			this.myCallback();
		}
	}

	public void Appear()
	{
		base.gameObject.SetActive(true);
		// Clearing a still-set "vanish" trigger keeps it from firing right after the appear
		// animation starts.
		base.GetComponent<Animator>().ResetTrigger("vanish");
		base.GetComponent<Animator>().Play("BobAppear");
	}

	public void Vanish()
	{
		base.GetComponent<Animator>().SetTrigger("vanish");
		base.Invoke("Hide", 0.5f);
	}

	private void OnDestroy()
	{
		base.CancelInvoke();
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
