/*
 * Grows a short label beside its anchor with a scale tween, keeps it for a set time, then shrinks
 * and destroys it; CollapseFinished chains these phases.
 */
using UnityEngine;

/// <summary>
/// Popout text.
/// Small and smooth.
/// </summary>

public class PopoutText : MonoBehaviour
{
	[SerializeField]
	private UILabel label;
	[SerializeField]
	private TweenScale scaleTween;
	[SerializeField]
	private UIWidget topWidget;

	private bool collapsing;
	private float uptime;

	public void Init(string message, bool left, float _uptime)
	{
		//Placing on screen by pivot.
        topWidget.pivot = left ? UIWidget.Pivot.Right : UIWidget.Pivot.Left;
		topWidget.transform.ResetTransform();

		uptime = _uptime;

		// The pivot sits on the side opposite the message, and ten spaces pad the side facing the
		// anchor so the text starts clear of it.
		if (left)
		{
			label.text = message + "          ";
		}
		else
		{
			label.text = "          " + message;
		}

		scaleTween.ResetToBeginning();
		// Cancelling a pending Collapse and clearing collapsing lets a repeated Init restart the
		// popout rather than be cut short.
		CancelInvoke();
		collapsing = false;
		scaleTween.PlayForward();
	}

	private void Collapse()
	{
		scaleTween.PlayReverse();
		collapsing = true;
	}

	public void CollapseFinished()
	{
		// After growing, collapsing is false so the label stays for uptime seconds; after
		// shrinking it is destroyed.
		if (collapsing)
		{
			Destroy(this.gameObject);
		}
		else
		{
			Invoke("Collapse", uptime);
		}
	}
}
