/*
 * Lists equipment categories as grid elements and, while a navigation hint is active, highlights
 * the categories that hold a matching item. Init runs OnResoursesLoaded only when not yet
 * initialised; that fills the grid, sets resorcesLoaded and tries to set up navigation.
 * ShowNavigation sets navigationOpened and tries the same setup, so highlighting happens once both
 * have run, in either order. A tutorial request stored in categoryId and categoryAction is
 * replayed when filling finishes. Clicking a category records it in clickedElement and opens the
 * equipment screen for it.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using I2.Loc;
using UnityEngine;
using Obravel.Storage;

public class ShopEquipmentsCategories : GridScreen
{
    private System.Action categoryAction;

    private bool resorcesLoaded;

    private bool navigationOpened;

    public ShopEquipments shopEquipments;

    private List<EquipmentCategoryItemElement> equipmentCategoryItemElementList =
          new List<EquipmentCategoryItemElement>();

    /// <summary>
    /// int.MinValue means no tutorial category has been set; FillEquipmentCategories replays
    /// UpdateForTutorialElement only once this has changed.
    /// </summary>
    private int categoryId = int.MinValue;

    private byte clickedElement;

    public override void Init()
    {
        if (!isInited)
        {
            OnResoursesLoaded();
        }
    }

    public override void OnResoursesLoaded()
    {
        base.OnResoursesLoaded();
        FillEquipmentCategories();
        resorcesLoaded = true;
        TryToSetupNavigation();
        AddIndicatorGrid();
    }

    private void FillEquipmentCategories()
    {
        foreach (KeyValuePair<byte, ItemCategorieGRSI> itemCategorieGRSI in Storage.GetGrid<ItemCategorieGSI>().Values)
        {
            // Categories whose Name is exactly "Empty" get no grid element.
            if (itemCategorieGRSI.Value.Name.Equals("Empty"))
                continue;
            EquipmentCategoryItemElement component = CreateNewGridItem().GetComponent<EquipmentCategoryItemElement>();
            equipmentCategoryItemElementList.Add(component);
            component.Init(itemCategorieGRSI.Key, itemCategorieGRSI.Key, _screenAtlas, OnEquipmentCategoryClicked);
        }
        PopupSystem.Instance.HideLoadingAnimation(delay: -0.001f);
        // base.Init runs here, after the elements exist, rather than from Init.
        base.Init();

        if (categoryId > int.MinValue)
        {
            UpdateForTutorialElement(categoryId, categoryAction);
        }
    }

    protected override GameObject GetNavNextScreenObject()
    {
        // Returns the element of the last clicked category, or null if no element has that
        // CategoryData; clickedElement starts at 0 until a click sets it.
        EquipmentCategoryItemElement equipmentCategoryItemElement = equipmentCategoryItemElementList.Find((EquipmentCategoryItemElement e) => e.CategoryData == clickedElement);

        if (equipmentCategoryItemElement == null)
            return null;

        return equipmentCategoryItemElement.gameObject;
    }

    private void OnEquipmentCategoryClicked(byte categoryData)
    {
        clickedElement = categoryData;
        shopEquipments = (ShopEquipments)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Equipments);
        shopEquipments.Init(categoryData);
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.equipment, false);
    }

    public void UpdateForTutorialElement(int _categoryId, System.Action onClick)
    {
        categoryId = _categoryId;
        categoryAction = onClick;

        foreach (EquipmentCategoryItemElement equipmentCategoryItemElement in equipmentCategoryItemElementList)
        {
            // Only the element whose category matches gets the tutorial click; every other element
            // has its action disabled.
            if (equipmentCategoryItemElement.CategoryData == _categoryId)
            {
                equipmentCategoryItemElement.UpdateItemForTutorial(onClick);
            }
            else
            {
                equipmentCategoryItemElement.DisableActionForItem();
            }
        }
    }

    public override void ShowNavigation(MMAScreen_Type nextScreenType, Common.Enums.QuestAction questAction, short[] ids, bool shouldHighlight = true)
    {
        // The base call gets shouldHighlight false whatever the caller passed; per-category
        // highlights are added in SetupNavigation instead.
        base.ShowNavigation(nextScreenType, questAction, ids, false);
        navigationOpened = true;
        TryToSetupNavigation();
    }

    private void SetupNavigation()
    {
        foreach (EquipmentCategoryItemElement equipmentCategoryItemElement in equipmentCategoryItemElementList)
        {
            foreach (KeyValuePair<short, ItemGRSI> item in Storage.GetGrid<ItemGSI>().Values)
            {
                // A category qualifies when it has an item with Tier at or below HighestGymTier
                // whose key is in NavItemIDS, or any such item when NavItemIDS is null. The break
                // stops at the first hit, so each category is highlighted at most once.
                if (item.Value.ItemCategoryId == equipmentCategoryItemElement.CategoryData && item.Value.Tier <= Singleton<GymManager>.Instance.Gym.HighestGymTier)
                {
                    if (NavItemIDS == null || NavItemIDS.Contains(item.Key))
                    {
                        AddNavigationHighlight(equipmentCategoryItemElement.GetComponent<UIWidget>(), false);
                        break;
                    }
                }
            }
        }
    }

    private void TryToSetupNavigation()
    {
        // All three flags must be set: the base ShowingNavigation, loaded resources and an opened
        // navigation.
        if (ShowingNavigation && resorcesLoaded && navigationOpened)
        {
            SetupNavigation();
        }
    }
}
