/*
 * Alternate shop menu with three tiles whose labels are literal strings: Facilities opens the
 * facilities bundle screen, and two "Empty" tiles open the not-ready screen. Here base.Init runs
 * before the tiles are created.
 */
using I2.Loc;

public class ShopIndexSecond : GridScreen
{
    public override void Init() {
        base.Init();

        FillShopTypes();
    }

    private void FillShopTypes()
    {
        GIBigSelect gi_Gyms = CreateNewGridItem().GetComponent<GIBigSelect>();
        gi_Gyms.Init("Facilities", new EventDelegate(this, "OnFacilities"), MMAScreen_Type.NotReady, "Icon_Shop");

        GIBigSelect gi_TrainerShop = CreateNewGridItem().GetComponent<GIBigSelect>();
        gi_TrainerShop.Init("Empty 1", new EventDelegate(this, "OnEmpty1"), MMAScreen_Type.NotReady, "missingPrefabIcon");

        GIBigSelect gi_SchoolingShop = CreateNewGridItem().GetComponent<GIBigSelect>();
        gi_SchoolingShop.Init("Empty 2", new EventDelegate(this, "OnEmpty2"), MMAScreen_Type.NotReady, "missingPrefabIcon");
    }

    private void OnFacilities()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Facilities);
    }

    /// <summary>
    /// Both placeholder handlers do the same thing and only open the not-ready screen.
    /// </summary>
    private void OnEmpty1()
    {
        NavigationBundlesHelper.OpenNotReadyScreen();
    }

    private void OnEmpty2()
    {
        NavigationBundlesHelper.OpenNotReadyScreen();
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.shop, false);
    }
}
