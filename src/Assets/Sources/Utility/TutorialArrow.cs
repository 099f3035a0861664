/*
 * Parents the arrow to a widget, places it beyond the middle of one side and rotates it by
 * direction; Appear shows it and restarts its tweens.
 */
using UnityEngine;

// Tutorial arrow placed beside a widget and pointing at it.
public class TutorialArrow : MonoBehaviour
{
	public void Init(UIWidget parent, int offset, ArrowDirections direction, float scale)
	{
		transform.parent = parent.transform;
		Util.ResetTransform(transform);
		transform.localScale = Vector3.one * scale;

		// The distance from the widget's center is half its size plus offset. For example, width
		// 200 and offset 10 put a RIGHT arrow at x 110.
		float x = parent.width / 2f + offset;
		float y = parent.height / 2f + offset;
		switch (direction)
		{
			case ArrowDirections.TOP:
				transform.localPosition = new Vector3(0f, y, 0f);
				break;
			case ArrowDirections.RIGHT:
				transform.localPosition = new Vector3(x, 0f, 0f);
				break;
			case ArrowDirections.BOTTOM:
				transform.localPosition = new Vector3(0f, -y, 0f);
				break;
			case ArrowDirections.LEFT:
				transform.localPosition = new Vector3(-x, 0f, 0f);
				break;
		}
		// Rotates -90 degrees per enum step (TOP 0, RIGHT -90, BOTTOM -180, LEFT -270), so the
		// enum order matters.
		transform.localEulerAngles = new Vector3(0f, 0f, -90f * (int)direction);
	}

	public void Appear()
	{
		gameObject.SetActive(true);
		foreach (var tween in GetComponentsInChildren<UITweener>())
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
}
