/*
 * Help component showing a description and a button. A click reports elementID to the callback
 * given to the three-argument Init, and does nothing after setup through the override, which
 * passes null.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;
using System;

public class HelpContent_Text_Button : HelpContentBase
{
	[SerializeField]
	private UILabel buttonLabel;
	[SerializeField]
	private UILabel textLabel;

	private Action<byte> Callback;

	public override void Init(byte elementID, HelpElementsGRSI elementData)
	{
		Init(elementID, elementData, null);
	}

	public void Init(byte elementID, HelpElementsGRSI elementData, Action<byte> callback)
	{
		this.elementID = elementID;
		buttonLabel.text = elementData.Title;
		textLabel.text = elementData.Description;
		Callback = callback;
	}

	public void OnButtonClicked()
	{
		if (Callback != null)
		{
			Callback(elementID);
		}
	}
}
