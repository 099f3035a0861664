/*
 * Shows the text of one event message in a single label.
 */
using UnityEngine;

public class MessageElement : MonoBehaviour {

	[SerializeField]
	private UILabel messageLabel;

	public void Init(EventsManager.Message message)
	{
		messageLabel.text = message.text;
	}
}
