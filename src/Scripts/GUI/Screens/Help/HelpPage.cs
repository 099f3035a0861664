/*
 * Builds one help page: for each element id it adds a base help component to the grid and
 * initialises it with that element's stored data, which loads the matching specific component.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

public class HelpPage : MonoBehaviour
{
	[SerializeField]
	private GameObject myGrid;

	public void Init(List<byte> componentIDs)
	{
		foreach (byte componentID in componentIDs)
		{
			HelpContentBase element = NGUITools.AddChild(myGrid, (GameObject)Resources.Load("GUI/Screens/Help/Components/HelpComponentBase")).GetComponent<HelpContentBase>();
			element.Init(componentID, Storage.GetGrid<HelpElementsGSI>().Get(componentID));
		}
	}
}
