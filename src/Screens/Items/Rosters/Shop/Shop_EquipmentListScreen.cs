/*
 * Screen for an equipment category that only activates itself and refreshes, without using the
 * category passed in.
 */
using UnityEngine;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;
using Common.Enums;

public class Shop_EquipmentListScreen : MMAScreen
{

	public void OpenThis(ItemCategorieGRSI category)
	{
		gameObject.SetActive(true);
		RefreshScreen();
	}
}
