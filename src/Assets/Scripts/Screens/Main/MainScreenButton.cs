using UnityEngine;

/// <summary>
/// Popout message under buttons.
/// </summary>

public class MainScreenButton : MonoBehaviour
{
	[SerializeField]
	private GameObject popoutTextPrefab;
	[SerializeField]
	private bool messageToTheLeft;
    [SerializeField]
    private GameObject newContentPrefab;
	[SerializeField]
    private GameObject squareAnchor;
    [SerializeField]
    private NotificationGroups buttonType;

	private NewContentSquare newContentInstance = null;
    private PopoutText pt;

    /// <summary>
	/// Show small popout message.
	/// </summary>
	/// <param name="message">Message content.</param>
	/// <param name="uptime">Uptime.</param>
	public void PopMessage(string message, float uptime)
	{
		if (pt == null) {
            pt = NGUITools.AddChild(this.gameObject, popoutTextPrefab).GetComponent<PopoutText>();
		}
		
        pt.Init(message, messageToTheLeft, uptime);
	}

    /// <summary>
    /// Displays a square with number of new content.
    /// </summary>
    /// <param name="amount">Amount.</param>
    public void DisplayNewContent(int amount)
    {
        if (newContentInstance == null)
        {
			newContentInstance = NGUITools.AddChild(squareAnchor, newContentPrefab).GetComponent<NewContentSquare>();
			newContentInstance.transform.ResetTransform();
        }

        newContentInstance.DisplayNumber(amount);
    }

    /// <summary>
    /// Returns enum NotificationGroups button type
    /// </summary>
    public NotificationGroups GetButtonType()
    {
        return buttonType;
    }
}
