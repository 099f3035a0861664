/*
 * Help entry whose header toggles its text: ToggleCollapsed scales the text to full or zero size,
 * turns the arrow tween, and 0.03 seconds later repositions the enclosing UITable.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;

public class HelpContent_Collapsable_Text : HelpContentBase
{
	[SerializeField]
	private UILabel headerLabel;
	[SerializeField]
	private UILabel textLabel;
	[SerializeField]
	private TweenRotation arrowRotator;

	private bool collapsed = true;

	public override void Init(byte componentID, HelpElementsGRSI elementData)
	{
		headerLabel.text = elementData.Title;
		textLabel.text = elementData.Description;

		elementID = componentID;
	}

	public void ToggleCollapsed()
	{
		if (collapsed)
		{
			arrowRotator.PlayForward();
			textLabel.transform.localScale = Vector3.one;
		}
		else
		{
			arrowRotator.PlayReverse();
			textLabel.transform.localScale = Vector3.zero;
		}

		collapsed = !collapsed;

		Invoke("RepositionDelayed", 0.03f);
	}

	void RepositionDelayed()
	{
		GetComponentInParent<UITable>().Reposition();
	}
}
