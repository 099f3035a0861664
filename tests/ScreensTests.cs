// Screens opened through ScreensManager in the scene the program's start builds, their labels filled by the screens' own code.
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.DataTransferObjects.Clan;
using Common.Operations.RequestAndResponse;
using Common.Types;
using I2.Loc;
using UnityEngine;
using Xunit;

public class ScreensTests : StorageFixture
{
    private readonly ScreensManager _screens;

    public ScreensTests()
    {
        // The scene is built as in the game: UI Root with the screens manager and its children,
        // and a Managers object with the managers the screens read.
        Player.Reset();
        var uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        uiRoot.AddComponent<ScreensManager>();
        Child(uiRoot, "PopupSystem").AddComponent<PopupSystem>();
        Child(uiRoot, "TutorialManager").AddComponent<TutorialManager>();
        var managers = new GameObject("Managers");
        Child(managers, "GymManager").AddComponent<GymManager>();
        Child(managers, "NotificationManager").AddComponent<NotificationManager>();
        Child(managers, "AchievementManager").AddComponent<AchievementManager>();
        Child(managers, "NewsManager").AddComponent<NewsManager>();
        Child(managers, "IconManager").AddComponent<IconManager>();
        // One frame runs before the ScreensManager singleton is fetched.
        Player.Frame();
        _screens = Singleton<ScreensManager>.Instance;
        AccountState.UpdateUserInfo(new UserInfoResponse(1, "Manager", "Gym", 1, 1, new LoginInfoDTO[0]));
        // The user's 1000 prestige is what the facilities shop shows and what decides which gyms
        // are locked.
        AccountState.User.UpdateCountableItem(new[] { new CountableItemDTO((short)CurrencyType.Prestige, 1000) });
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local position instead of its world position.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static string Label(Transform parent, string path)
    {
        // Transform.Find returns null for a missing path, so a wrong path fails the test with a
        // null reference.
        return parent.Find(path).GetComponent<UILabel>().text;
    }

    private string Title()
    {
        return Label(_screens.UIRoot.transform, "TitleWithCross/Title");
    }

    // A gym type with its name, price in item 1000, prestige to unlock and order in the shop.
    private static void Gym(GymTypeGSI gyms, byte id, string name, int price, int prestige, short order)
    {
        // The price goes in the item list and the prestige and shop order come last; column 1 of
        // the row's text holds the name.
        Text(Row(gyms, id, null, null, null, new[] { new ItemIdCount(1000, price) }, null, null, null, null, null, null, null, null, null, null, null,
            prestige, order), 1, name);
    }

    [Fact]
    public void FacilitiesShopShowsStorageGymsInOrderAsActiveForSaleOrLockedByTheUsersPrestige()
    {
        var gyms = Table<GymTypeGSI>((byte)3);
        Gym(gyms, 1, "Street Gym", 0, 0, 1);
        Gym(gyms, 2, "Boxing Club", 5000, 900, 3);
        Gym(gyms, 3, "Fight Palace", 9000, 1200, 2);
        // Choosing gym 1 makes Street Gym the active gym.
        Singleton<GymManager>.Instance.Gym.SetChosenGym(1);

        Transform screen = _screens.OpenNewBundleScreen(MMAScreen_Type.Shop_Facilities).transform;
        Player.Frame();

        Assert.Equal("1,000", Label(screen, "popularityCount"));
        // The grid follows the shop order, 1, 2 and 3, which puts Fight Palace before Boxing Club.
        Assert.Equal(new[] { "ShopGym_Street Gym", "ShopGym_Fight Palace", "ShopGym_Boxing Club" },
            screen.Find("Grid").Cast<Transform>().Select(t => t.name));
        Assert.Equal(ScriptLocalization.Game_Gym.active, Label(screen, "Grid/ShopGym_Street Gym/ownedActiveLabel"));
        // Boxing Club needs 900 prestige, below the user's 1000, so it shows for sale with its
        // price.
        Assert.Equal(new[] { "Boxing Club", "5,000" }, new[] { Label(screen, "Grid/ShopGym_Boxing Club/name"),
            Label(screen, "Grid/ShopGym_Boxing Club/CostPurchaseAnchor/CurrencyPrice/goldLabel") });
        // Fight Palace needs 1200, above the user's 1000, so its name is replaced by the locked
        // text and it shows the prestige it needs.
        Assert.Equal(new[] { ScriptLocalization.Game_Common.locked, "1,200" }, new[] { Label(screen, "Grid/ShopGym_Fight Palace/name"),
            Label(screen, "Grid/ShopGym_Fight Palace/lockedPrestigeRecuired") });
        Assert.Equal(ScriptLocalization.Screens_Titles.facilities, Title());
    }

    [Fact]
    public void SwipingFillsTheNextScreenOfTheBundleAndGoingBackShowsItAgain()
    {
        var categories = Table<ItemCategorieGSI>((byte)2);
        Text(Row(categories, 1), 0, "Gloves");
        Text(Row(categories, 2), 0, "Shorts");
        // An empty gym table leaves the first screen with no gyms to fill.
        Table<GymTypeGSI>((byte)0);

        MMAScreen first = _screens.OpenNewBundleScreens(new[] { MMAScreen_Type.Shop_Facilities, MMAScreen_Type.Shop_EquipmentCategories });
        MMAScreen second = first.BundleScreens.ScreensAll[1];
        // The second screen of the bundle is not filled until it is swiped to.
        Assert.Equal(0, second.transform.Find("Grid").childCount);
        var opened = new List<MMAScreen>();
        _screens.OnScreenOpened += opened.Add;

        // As TouchInput reports a horizontal drag to the left
        _screens.OnTouchBegin(new Vector2(900, 300));
        // The touch moves from x 900 through 500 to 100 at the same height, 800 pixels to the
        // left.
        _screens.OnTouchMove(new Vector2(500, 300));
        _screens.OnTouchEnd(new Vector2(100, 300));
        Player.Frame();
        Assert.Same(second, _screens.CurrentScreen);
        Assert.Contains(second, opened);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(new[] { "Gloves", "Shorts" }, second.transform.Find("Grid").Cast<Transform>().Select(t => Label(t, "nameLabel")));

        MMAScreen shop = _screens.OpenNewBundleScreen(MMAScreen_Type.Shop_IndexFirst);
        // Opening another bundle hides the equipment screen.
        Assert.False(second.gameObject.activeInHierarchy);
        Assert.Equal(ScriptLocalization.Screens_Titles.shop, Title());

        _screens.OpenPreviousBundleScreen();
        Player.Frame();
        // Unity's == treats a destroyed object as null, which Assert.Null would not, so this
        // checks the shop screen was destroyed.
        Assert.True(shop == null);
        Assert.Same(second, _screens.CurrentScreen);
        Assert.True(second.gameObject.activeInHierarchy);
        // The title goes back to the equipment screen's title.
        Assert.Equal(ScriptLocalization.Screens_Titles.equipment, Title());
    }
}
