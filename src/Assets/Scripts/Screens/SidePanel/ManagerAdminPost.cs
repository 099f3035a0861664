/*
 * Fills one side-panel row with a title, a value formatted as text using the current culture's
 * float formatting, and an optional background sprite.
 */
using UnityEngine;

public class ManagerAdminPost : MonoBehaviour
{
	[SerializeField]
	private UILabel titleLabel;

	[SerializeField]
	private UILabel valueLabel;

	[SerializeField]
	private UISprite bg;

	public void Init(string _title, float _value, bool _bg)
	{
		titleLabel.text = _title;
		valueLabel.text = _value.ToString();
		bg.enabled = _bg;
	}
}
