/*
 * Help component that shows only the element's description.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;

public class HelpContent_Text : HelpContentBase
{
	[SerializeField]
	private UILabel textLabel;

	public override void Init(byte elementID, HelpElementsGRSI elementData)
	{
		textLabel.text = elementData.Description;
	}
}
