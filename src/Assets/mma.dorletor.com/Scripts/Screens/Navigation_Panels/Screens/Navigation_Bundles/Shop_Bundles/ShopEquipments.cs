/*
 * Lists the shop's equipment for one item category in a grid and opens an info screen when an item
 * is clicked. Init stores the category, sets the title and shows a loading animation while icons
 * preload; OnResoursesLoaded then hides it and fills the grid outside the tutorial. Navigation
 * highlights need both that load and a ShowNavigation call, in either order, so each path records
 * its flag and calls TryToSetupNavigation. HideNavigations rebuilds the grid from scratch, which
 * drops the highlight and free-price changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models.StorageModels;
using Common.Models.StorageModels.GridStorageItems;
using I2.Loc;
using UnityEngine;
using Obravel.Storage;

public class ShopEquipments : GridScreen
{
    private byte currentCategory;

    private Action itemAction;

    private Action onClickTutorial;

    private Action onClickItemBy;

    private List<ShopEquipmentElements> elementsList = new List<ShopEquipmentElements>();

    public TitleWithCross titleWithCross;

    private ShopEquipmentElements selectedEquipItemInfo;

    private bool resorcesLoaded;

    private bool navigationOpened;

    public void Init(byte category)
    {
        currentCategory = category;
        // currentCategory must be set first, since RefreshScreen reads it to pick the panel title.
        RefreshScreen();
        PopupSystem.Instance.ShowLoadingAnimation(null, null);
        IconManager.Instance.PreloadIconsFromCategory(this, currentCategory, false);
    }

    public override void OnResoursesLoaded()
    {
        PopupSystem.Instance.HideLoadingAnimation(delay: -0.001f);
        if (!TutorialManager.Instance.isTutorial)
            FillEquipments(currentCategory);

        resorcesLoaded = true;
        TryToSetupNavigation();
        base.OnResoursesLoaded();
    }

    private void FillEquipments(byte category)
    {
        elementsList = ScreenElementsManager.PopulateEquipmentListItems(Grid, GridItemPrefab.gameObject, category,
            OnClickEquipmentItem, Singleton<GymManager>.Instance.Gym.HighestGymTier);
        UpdateNavElements(true);
    }

    private void OnClickEquipmentItem(ShopEquipmentElements equipmentInfo, bool isTutorial = false)
    {
        // Kept so GetNavNextScreenObject can return the clicked item's object as the next
        // navigation target.
        selectedEquipItemInfo = equipmentInfo;
        if (onClickItemBy != null)
        {
            onClickItemBy();
        }
        ShopEquipmentItemInfo shopEquipmentItemInfoMMA = (ShopEquipmentItemInfo)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Item_EquipmentInfo, false);
        // The tutorial callback is not run here but handed on to the info screen, together with
        // the item's locked state.
        shopEquipmentItemInfoMMA.Init(equipmentInfo.itemID, isTutorial, equipmentInfo.isLocked, onClickTutorial);
        shopEquipmentItemInfoMMA.Open(false);
    }

    public void UpdateForTutorialElement(int categoryId, Action onClick, int category, Action onClickItem = null)
    {
        Init(((byte)category));
        onClickTutorial = onClick;
        onClickItemBy = onClickItem;
        ScreenElementsManager.PopulateEquipmentListItemsTutorial(Grid, GridItemPrefab.gameObject, ((byte)category), categoryId, new Action<ShopEquipmentElements, bool>(OnClickEquipmentItem));
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        // Category 0 leaves the current title unchanged.
        if (currentCategory > 0)
        {
            NavigationPanelHelper.ChangeCrossPanelTitle(Storage.GetGrid<ItemCategorieGSI>().Get(currentCategory).Name);
        }
    }

    public override void ShowNavigation(MMAScreen_Type nextScreenType, Common.Enums.QuestAction questAction, short[] ids, bool shouldHighlight = true)
    {
        navigationOpened = true;
        TryToSetupNavigation();
        base.ShowNavigation(nextScreenType, questAction, ids, false);
    }

    private void TryToSetupNavigation()
    {
        // All three flags must hold, so whichever of OnResoursesLoaded or ShowNavigation runs last
        // is the one that performs the setup.
        if (ShowingNavigation && resorcesLoaded && navigationOpened)
        {
            SetupNavigation();
        }
    }

    private void SetupNavigation()
    {
        foreach (ShopEquipmentElements shopEquipmentElements in elementsList)
        {
            // Locked items never get a highlight.
            if (!shopEquipmentElements.isLocked)
            {
                // A null id list highlights every unlocked item; otherwise only unlocked items
                // whose id is listed are highlighted.
                if (NavItemIDS == null || NavItemIDS.Contains(shopEquipmentElements.itemID))
                {
                    TutorialHighlight tutorialHighlight = AddNavigationHighlight(shopEquipmentElements.GetComponent<UIWidget>(), false);
                    // Raises the highlight panel's draw depth to 3.
                    tutorialHighlight.GetComponent<UIPanel>().depth = 3;

                    // For a free-item quest each highlighted item also shows a free price and a
                    // free state.
                    if (QuestAction == Common.Enums.QuestAction.BuyFreeItem)
                    {
                        shopEquipmentElements.currency.SetFreePrice();
                        shopEquipmentElements.SetFreeState();
                    }
                }
            }
        }
    }

    protected override GameObject GetNavNextScreenObject()
    {
        if (selectedEquipItemInfo != null)
        {
            return selectedEquipItemInfo.gameObject;
        }
        return null;
    }

    public override void HideNavigations(bool stopShowing)
    {
        base.HideNavigations(stopShowing);
        // Removing from the end keeps each RemoveAt from shifting the remaining entries;
        // FillEquipments then rebuilds the list, discarding the highlight and free-price changes.
        while (elementsList.Count > 0)
        {
            Destroy(elementsList[elementsList.Count - 1].gameObject);
            elementsList.RemoveAt(elementsList.Count - 1);
        }
        FillEquipments(this.currentCategory);
        Grid.enabled = true;
    }
}
