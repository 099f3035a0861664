/*
 * Displays a manager's gym from a profile response and lets the player return home. Init fills the
 * labels and spawns the given bought items through the shared gym design manager, keeping the
 * dictionary so OnHome can remove those same items before reloading the player's own gym.
 * Background press and release are forwarded to the camera manager.
 */
using Assets.Common.Helpers;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GymVisitScreen : MMAScreen
{
    [SerializeField]
    private UILabel membersCount;
    [SerializeField]
    private UILabel goldCount;
    [SerializeField]
    private UILabel popularityCount;
    [SerializeField]
    private UILabel trophiesCount;
    [SerializeField]
    private UILabel maxTrophiesCount;
    [SerializeField]
    private UILabel gymName;
    [SerializeField]
    private UILabel managerName;
    [SerializeField]
    private UISprite flag;

    /// <summary>
    /// Set only by Init, so Init must run before OnHome passes it to RemoveAllItems.
    /// </summary>
    Dictionary<long, GymBoughtItem> boughtItems;
    public void Init(ManagerProfileInfoResponse managerProfileData, Dictionary<long, GymBoughtItem> boughtItems)
    {
        membersCount.text = managerProfileData.Members.ToString();
        goldCount.text = managerProfileData.Cash.ToString();
        popularityCount.text = managerProfileData.Prestige.ToString();
        trophiesCount.text = managerProfileData.Trophies.ToString();
        maxTrophiesCount.text = managerProfileData.MaxTrophies.ToString();
        gymName.text = managerProfileData.GymName;
        managerName.text = managerProfileData.ManagerName;
        flag.spriteName = Singleton<FighterHelper>.Instance.GetFlagSpriteName((byte)managerProfileData.Nationality);

        this.boughtItems = boughtItems;
        Singleton<GymDesignManager>.Instance.SpawnAllItems(boughtItems,false);
    }

    public void OnHome()
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
        // The visited items are removed before the reload so they do not remain in the scene
        // alongside the reloaded gym.
        Singleton<GymDesignManager>.Instance.RemoveAllItems(boughtItems);

        // The callback runs once the reload finishes: it returns to the previous bundle screen,
        // then hides the loading animation shown at the start of OnHome.
        Singleton<LoadingManager>.Instance.ReloadGym(() => { Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true); Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);}, true);
    }

    public void OnBackgroundPressed()
    {
        Singleton<GymDesignManager>.Instance.CameraManager.OnPressed(true);
    }

    public void OnBackgroundReleased()
    {
        StartCoroutine(BackgroundRelease());
    }

    private IEnumerator BackgroundRelease()
    {
        // Waiting until the end of the frame keeps the camera in its pressed state for the rest of
        // the frame in which the release happened.
        yield return new WaitForEndOfFrame();
        Singleton<GymDesignManager>.Instance.CameraManager.OnPressed(false);
    }
}
