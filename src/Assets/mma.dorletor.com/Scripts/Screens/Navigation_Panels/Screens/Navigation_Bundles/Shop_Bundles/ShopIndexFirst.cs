/*
 * Top-level shop menu that shows four big-select tiles: bank, equipment, staff and facilities.
 * Each tile is wired by method name to a handler that opens the matching bundle screen. The tiles
 * are created before base.Init and, when sequenced is set, are passed to PlaySequence as a
 * coroutine in display order. The equipment, staff and facilities handlers also change the
 * cross-panel title; the bank screen sets its own title in its RefreshScreen.
 */
using System.Collections.Generic;
using I2.Loc;

public class ShopIndexFirst : GridScreen
{
    public override void Init() {
        FillShopTypes();
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.shop, true);
        base.Init();
    }

    private void FillShopTypes()
    {
        GIBigSelect gi_bankItems = CreateNewGridItem().GetComponent<GIBigSelect>();
        // EventDelegate finds the handler by its string name, so renaming OnBank, OnEquipment,
        // OnStaff or OnFacilities means updating these strings as well.
        gi_bankItems.Init(ScriptLocalization.Screens_Titles.bank, new EventDelegate(this, "OnBank"), MMAScreen_Type.Shop_Bank, "BigSelect_ShopBank", false, NotificationTypes.NONE, 1f, _screenAtlas);

        GIBigSelect gi_equipment = CreateNewGridItem().GetComponent<GIBigSelect>();
        gi_equipment.Init(ScriptLocalization.Screens_Titles.equipment, new EventDelegate(this, "OnEquipment"), MMAScreen_Type.Shop_EquipmentCategories, "BigSelect_ShopEquipment", false, NotificationTypes.NONE, 1f, _screenAtlas);

        GIBigSelect gi_staff = CreateNewGridItem().GetComponent<GIBigSelect>();
        gi_staff.Init(ScriptLocalization.Screens_Common.Staff, new EventDelegate(this, "OnStaff"), MMAScreen_Type.Shop_TrainerCategories, "BigSelect_FightCoach", false, NotificationTypes.NONE, 0.71f, _screenAtlas);

        GIBigSelect gi_gyms = CreateNewGridItem().GetComponent<GIBigSelect>();
        gi_gyms.Init(ScriptLocalization.Screens_Titles.facilities, new EventDelegate(this, "OnFacilities"), MMAScreen_Type.Shop_Facilities, "BigSelect_ShopFacilities", false, NotificationTypes.NONE, 1f, _screenAtlas);

        // The list order here sets the order in which PlaySequence runs the tiles.
        if (sequenced)
        {
            List<GridItem> sequencedItems = new List<GridItem>();
            sequencedItems.Add(gi_bankItems);
            sequencedItems.Add(gi_equipment);
            sequencedItems.Add(gi_staff);
            sequencedItems.Add(gi_gyms);
            StartCoroutine(PlaySequence(sequencedItems));
        }
    }

    private void OnBank()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Bank);
    }

    private void OnEquipment()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_EquipmentCategories);
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.equipment, false);
    }

    private void OnStaff()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_TrainerCategories);
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Common.Staff, false);
    }

    private void OnFacilities()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Facilities);
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.facilities, false);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.shop, false);
    }
}
