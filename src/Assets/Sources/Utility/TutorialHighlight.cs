using UnityEngine;

// Tutorial frame drawn over a widget to draw the user's attention to it.
public class TutorialHighlight : MonoBehaviour
{
	[SerializeField]
	private UIWidget frame;

	public void Init(UIWidget parent, int widthOffset, int heightOffset, int depthOffset = 1)
	{
		transform.parent = parent.transform;
		Util.ResetTransform(transform);

		frame.pivot = parent.pivot;
		frame.width = parent.width + widthOffset;
		frame.height = parent.height + heightOffset;
		frame.depth = parent.depth + depthOffset;
	}

	// Rescales the frame, e.g. to undo a scaling of the highlight's transform
	public void ChangeWidgetSizes(float factor)
	{
		frame.width = Mathf.RoundToInt(frame.width * factor);
		frame.height = Mathf.RoundToInt(frame.height * factor);
	}
}
