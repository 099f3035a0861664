/*
 * Facilities screen that lists every gym type as a grid element in OrderNumber order, marks which
 * types are owned and selects the current one. A label shows popularity plus FakePopularity. Init
 * shows the loading animation and calls OnResoursesLoaded directly. That hides the animation,
 * fills the grid and runs base.Init only on the first initialisation, then refreshes the title.
 * Pressing an element opens the facility info screen with the element's key, whether it is owned
 * and whether it is current.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using I2.Loc;
using UnityEngine;
using Obravel.Storage;

public class Shop_Facilities : GridScreen
{
    [SerializeField]
    private UILabel popularityCount;

    public override void Init()
    {
        PopupSystem.Instance.ShowLoadingAnimation(null, null);
        OnResoursesLoaded();
        // The two counts are added before formatting, so the label shows their sum, formatted by
        // Util.BigNumberCommas.
        popularityCount.text = Util.BigNumberCommas(AccountState.User.Popularity.Count + AccountState.User.FakePopularity);
        AddIndicatorGrid();
    }

    public override void OnResoursesLoaded()
    {
        PopupSystem.Instance.HideLoadingAnimation(delay: -0.001f);
        if (!isInited)
        {
            FillGymElements();
            base.Init();
        }
        RefreshScreen();
    }

    private void FillGymElements()
    {
        IDictionary<byte, GymTypeGRSI> dictionary = (from o in Storage.GetGrid<GymTypeGSI>().Values
                                                    orderby o.Value.OrderNumber
                                                    select o).ToDictionary(o => o.Key, o => o.Value);
        // The loop sorts by OrderNumber itself, so elements appear in that order whatever the
        // dictionary's enumeration order is.
        foreach (KeyValuePair<byte, GymTypeGRSI> repSh in dictionary.OrderBy(o => o.Value.OrderNumber).ToList())
        {
            FacilityDataElement facilityDataElement = CreateNewGridItem().GetComponent<FacilityDataElement>();
            facilityDataElement.Init(repSh.Value, _screenAtlas, repSh.Key, OnGymPressed, Singleton<GymManager>.Instance.Gym.OwnedGyms.Contains(repSh.Key));
            UIWidget component = facilityDataElement.GetComponent<UIWidget>();
            // Every facility element gets the same fixed depth of 10.
            component.depth = 10;
            // CurrentGymType is cast to byte so it can be compared with the grid's byte key;
            // exactly the matching element is selected and all others are unselected.
            if (repSh.Key == (byte)Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType)
                facilityDataElement.Select();
            else
                facilityDataElement.Unselect();
        }
        // The grid is enabled only after all elements have been added.
        Grid.enabled = true;
    }

    public void OnGymPressed(FacilityDataElement gymDataElement)
    {
        ShopGymItemInfo shopGymItemInfoMMA = (ShopGymItemInfo)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Item_FacilityInfo);
        shopGymItemInfoMMA.Init(gymDataElement.gymTypeGRSIkey, Singleton<GymManager>.Instance.Gym.OwnedGyms.Contains(gymDataElement.gymTypeGRSIkey), gymDataElement.gymTypeGRSIkey == (byte)Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.facilities);
    }
}
