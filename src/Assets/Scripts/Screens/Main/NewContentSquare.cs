/*
 * Shows a new-content count, capping anything above 99 at 99.
 */
using UnityEngine;

public class NewContentSquare : MonoBehaviour
{
	[SerializeField]
	private UILabel label;

	public void DisplayNumber(int number)
	{
		if (number > 99)
		{
			label.text = 99.ToString();
		}
		else
		{
			label.text = number.ToString();
		}
	}
}
