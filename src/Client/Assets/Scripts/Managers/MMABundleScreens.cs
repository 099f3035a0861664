/*
 * Holds a row of screens that the user swipes between horizontally. AddBundleScreens loads each
 * screen's prefab, places screen N at N screen widths, wires its open and close events, and inits
 * the first screen (or all of them) while hiding the others. Touch handlers move the parent by the
 * drag distance; on release they snap to the neighbour if the drag passed swipeThreshold of a
 * screen width, closing the old screen and opening the new one. Each screen is inited at most
 * once, tracked in initedScreens, and each first init also runs the callback given to
 * AddBundleScreens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// <summary>
// A bundle of screens laid side by side that the user swipes between.
// Each screen is instantiated from the prefab GUI/Screens/{screen type}.
// </summary>
public class MMABundleScreens : MonoBehaviour
{
    private const string ScreensResourcePrefix = "GUI/Screens/";

    // The screen component each screen prefab carries (prefab data are not written).
    private static readonly Dictionary<MMAScreen_Type, string> ScreenComponents = new Dictionary<MMAScreen_Type, string>
    {
        { MMAScreen_Type.NotReady, "NotReady" }, { MMAScreen_Type.Main, "MainScreen" }, { MMAScreen_Type.LoadingScene, "LoadingScene" },
        { MMAScreen_Type.Fighter_Information, "FighterInformation" }, { MMAScreen_Type.Fighter_Skills, "FighterSkills" },
        { MMAScreen_Type.Fighter_Tactics, "FighterTactics" }, { MMAScreen_Type.Fighter_History, "FighterHistory" },
        { MMAScreen_Type.Fighter_Talents, "Talents" }, { MMAScreen_Type.Fighter_GuestCoach, "GuestCoachScreen" },
        { MMAScreen_Type.AllHistory, "AllFightersHistory" }, { MMAScreen_Type.Roster_Index, "FighterSelectRoaster" },
        { MMAScreen_Type.Roster_Recruit, "Recruit" }, { MMAScreen_Type.Roster_PointsDistribution, "PointsDistribution" },
        { MMAScreen_Type.Roster_CharacterCustomization, "CharacterCustomization" }, { MMAScreen_Type.Training_TrainingScreen, "TrainingFighterScreen" },
        { MMAScreen_Type.Shop_IndexFirst, "ShopIndexFirst" }, { MMAScreen_Type.Shop_Bank, "ShopBankItems" },
        { MMAScreen_Type.Shop_Bank_IAP_Info, "ShopBankItemInfo" }, { MMAScreen_Type.Shop_Facilities, "Shop_Facilities" },
        { MMAScreen_Type.Shop_EquipmentCategories, "ShopEquipmentsCategories" }, { MMAScreen_Type.Shop_Equipments, "ShopEquipments" },
        { MMAScreen_Type.Shop_TrainerCategories, "ShopTrainerCategories" }, { MMAScreen_Type.Shop_Trainers, "ShopTrainers" },
        { MMAScreen_Type.Shop_Item_EquipmentInfo, "ShopEquipmentItemInfo" }, { MMAScreen_Type.Shop_Item_FacilityInfo, "ShopGymItemInfo" },
        { MMAScreen_Type.Shop_Item_StaffInfo, "ShopStaffItemInfo" }, { MMAScreen_Type.Design_Inventory, "GymDesignScreen" },
        { MMAScreen_Type.Fight_IndexFirst, "FightIndex" }, { MMAScreen_Type.Fight_Quick_Difficulty, "FightDifficulty" },
        { MMAScreen_Type.Fight_Quick_FighterSelect, "FighterSelectQuick" }, { MMAScreen_Type.Fight_Quick_FriendsSelect, "FightFriendsSelect" },
        { MMAScreen_Type.Fight_Quick_FriendlyFighterSelect, "FighterSelectFriendly" }, { MMAScreen_Type.Fight_Quick_Found, "FightOpponentFound" },
        { MMAScreen_Type.Fight_Gym_Menu, "GymFightMenu" }, { MMAScreen_Type.Fight_Gym_Duration, "DurationScreen" },
        { MMAScreen_Type.Fight_Gym_FightersSelect, "FightersSelect" }, { MMAScreen_Type.Fight_Gym_Found, "GymFightOpponentFound" },
        { MMAScreen_Type.Fight_Gym_Fight, "GymVsGymFight" }, { MMAScreen_Type.Fight_Gym_Result, "GVSG_Result" },
        { MMAScreen_Type.Fight_Arena_Versus, "FightArenaVersus" }, { MMAScreen_Type.Fight_Arena_Fight, "FightArenaFight" },
        { MMAScreen_Type.Fight_Arena_Breakdown, "FightArenaBreakdown" }, { MMAScreen_Type.Fight_Arena_Result, "FightArenaResult" },
        { MMAScreen_Type.Fight_Campaign_Index, "Campaign_Index" }, { MMAScreen_Type.CampaignFighterSelect, "FighterSelectCampaign" },
        { MMAScreen_Type.Fight_League_Roster, "LeagueRoster" }, { MMAScreen_Type.Fight_Tournament_TeamSelect, "SelectTournamentTeam" },
        { MMAScreen_Type.Fight_Tournament_SingleSelect, "SelectTournamentSingle" }, { MMAScreen_Type.Fight_Tournament_TreeView, "TournamentTreeView" },
        { MMAScreen_Type.Fight_Tournament_FightInfo, "TournamentBreakdown" }, { MMAScreen_Type.Social_Friends, "FriendsIndex" },
        { MMAScreen_Type.Social_Chat, "ChatScreen" }, { MMAScreen_Type.Manager_Index, "ManagerIndex" },
        { MMAScreen_Type.Manager_HighScore_Index, "HighScoreIndex" }, { MMAScreen_Type.Settings_Settings, "MMASettingsScreen" },
        { MMAScreen_Type.Help_HelpScreen, "HelpScreen" }, { MMAScreen_Type.ChooseProgressScreen, "ChooseProgressScreen" },
        { MMAScreen_Type.Social_Index, "SocialIndex" }, { MMAScreen_Type.Social_CommunityNews, "CommunityNews" },
        { MMAScreen_Type.Manager_HighScore_TopFighter, "HighScoreFighter" }, { MMAScreen_Type.Manager_HighScore_TopManager, "HighScoreManager" },
        { MMAScreen_Type.Manager_HighScore_TopGym, "HighScoreGym" }, { MMAScreen_Type.Settings_Welcome, "ChooseManagerName" },
        { MMAScreen_Type.Settings_GymName, "ChooseGymName" }, { MMAScreen_Type.Fighter_Profile, "FighterProfile" },
        { MMAScreen_Type.Shop_Bank_Credit_Info, "ShopBankItemInfo" }, { MMAScreen_Type.Manager_Achievements, "AchievementsScreen" }
    };

    [SerializeField]
    private UIScrollView screensScrollView;
    [SerializeField]
    private GameObject background;
    [SerializeField]
    private float swipeThreshold = 0.2f;

    private List<MMAScreen> screensAll = new List<MMAScreen>();
    /// <summary>
    /// Guards InitScreen so that each screen's Init and initCallback run once, whether
    /// initAllScreens, the first-screen init or a touch reaches the screen first.
    /// </summary>
    private HashSet<MMAScreen> initedScreens = new HashSet<MMAScreen>();
    private Action<MMAScreen> initCallback;
    /// <summary>
    /// Stays -1 until AddBundleScreens loads a screen, so before then CurrentScreen is null and
    /// touches are ignored.
    /// </summary>
    private int currentIndex = -1;
    /// <summary>
    /// Where the current drag began; both the live offset and the swipe decision are measured from
    /// it.
    /// </summary>
    private Vector2 touchStart;
    /// <summary>
    /// Set only when OnTouchBegin accepts a touch, so move and end events of rejected touches are
    /// ignored.
    /// </summary>
    private bool dragging;

    #region Events
    public event MMAScreen.ScreenDelegate OnScreenClosed;
    public event MMAScreen.ScreenDelegate OnScreenOpened;
    #endregion Events

    #region Properties
    public List<MMAScreen> ScreensAll { get { return screensAll; } }

    public MMAScreen CurrentScreen
    {
        get
        {
            if (currentIndex >= 0 && currentIndex < screensAll.Count)
                return screensAll[currentIndex];
            return null;
        }
    }

    public GameObject Background { get { return background; } }

    public UIScrollView ScreensScrollView { get { return screensScrollView; } }

    /// <summary>
    /// Screens are placed and slid under the scroll view when there is one, and under this object
    /// otherwise.
    /// </summary>
    private GameObject ScreensParent { get { return screensScrollView != null ? screensScrollView.gameObject : gameObject; } }

    /// <summary>
    /// The UI width reported by the screens manager; both screen spacing and swipe distances use
    /// it.
    /// </summary>
    private float ScreenWidth { get { return Singleton<ScreensManager>.Instance.GetUISizes().x; } }
    #endregion Properties

    public void Init(string bundleName, bool _bg)
    {
        name = bundleName;
        if (background != null)
            background.SetActive(_bg);
    }

    // Instantiates the screens of the bundle and returns the first one
    public MMAScreen AddBundleScreens(MMAScreen_Type[] screenTypes, bool shouldOpen, bool shouldAnimate, bool initAllScreens, Action<MMAScreen> initCallback)
    {
        // Kept for the lazy inits done while swiping; a later call replaces it for every screen
        // that isn't inited yet.
        this.initCallback = initCallback;
        for (int i = 0; i < screenTypes.Length; i++)
        {
            // The prefab path is the prefix plus the enum value's name, for example
            // GUI/Screens/Main.
            var prefab = Resources.Load<GameObject>(ScreensResourcePrefix + screenTypes[i]);
            if (prefab == null)
            {
                Obravel.Logger.Log.e("[MMABundleScreens] Can't load screen - {0}", screenTypes[i]);
                // A screen that fails to load is skipped, so ScreenN stays contiguous among the
                // screens that did load.
                continue;
            }

            GameObject screenObject = NGUITools.AddChild(ScreensParent, prefab);
            string componentName;
            Type componentType = ScreenComponents.TryGetValue(screenTypes[i], out componentName) ? typeof(MMAScreen).Assembly.GetType(componentName) : null;
            MMAScreen screen = (componentType != null ? screenObject.GetComponent(componentType) : null) as MMAScreen ?? screenObject.GetComponent<MMAScreen>();
            screen.ScreenType = screenTypes[i];
            screen.ScreenN = screensAll.Count;
            // Lays the screens side by side: with a width of 1024, screen 2 sits at x = 2048.
            screen.transform.localPosition = new Vector3(screen.ScreenN * ScreenWidth, 0f, 0f);
            // ScreenOpened is passed so that an open started by the screen itself also moves
            // currentIndex.
            screen.SetBundle(this, ScreenOpened, null);
            screen.OnScreenOpened += ScreenOpenedEvent;
            screen.OnScreenClosed += ScreenClosedEvent;
            screensAll.Add(screen);

            if (initAllScreens)
                InitScreen(screen);
        }

        // With no screens loaded, currentIndex stays -1 and the bundle has no current screen.
        if (screensAll.Count == 0)
            return null;

        currentIndex = 0;
        // The first screen is inited even when initAllScreens is false; the others stay hidden
        // until a swipe brings them in.
        InitScreen(screensAll[0]);
        for (int i = 1; i < screensAll.Count; i++)
            screensAll[i].CullHide();

        if (shouldOpen)
            screensAll[0].Open(shouldAnimate);

        return screensAll[0];
    }

    // Closes the screens of the bundle; the bundle stays to be returned to unless destroyed
    public void CloseAllScreens(bool shouldDestroy)
    {
        if (CurrentScreen != null)
            CurrentScreen.Close();

        if (shouldDestroy)
            Destroy(gameObject);
        else
            gameObject.SetActive(false);
    }

    // Closes the current screen when leaving the bundle; removeCurrent destroys the bundle
    public void CloseOnReturn(bool removeCurrent)
    {
        CloseAllScreens(removeCurrent);
    }

    public void ReturnTo()
    {
        gameObject.SetActive(true);
        // Only the screen that was current when the bundle was left is told it has been returned
        // to.
        if (CurrentScreen != null)
            CurrentScreen.ReturnTo();
    }

    #region Swiping
    public void OnTouchBegin(Vector2 position)
    {
        // Swiping needs at least two screens, a current screen and, if a scroll view is set, an
        // enabled one.
        if (screensAll.Count < 2 || CurrentScreen == null || (screensScrollView != null && !screensScrollView.enabled))
            return;

        dragging = true;
        touchStart = position;
        // Steps by 2 to visit only the left and right neighbours, initing and showing them so they
        // are visible as they are dragged in; at index 0 only index 1 is touched.
        for (int i = currentIndex - 1; i <= currentIndex + 1; i += 2)
        {
            if (i >= 0 && i < screensAll.Count)
            {
                InitScreen(screensAll[i]);
                screensAll[i].CullShow();
            }
        }
    }

    public void OnTouchMove(Vector2 position)
    {
        if (!dragging)
            return;

        // The offset is the current screen's resting position plus the drag; at index 1 with a
        // width of 1024, a drag of 100 to the left sets x to -1124.
        SetOffset(-currentIndex * ScreenWidth + position.x - touchStart.x);
    }

    public void OnTouchEnd(Vector2 position)
    {
        if (!dragging)
            return;

        dragging = false;
        // A drag to the left past the threshold goes to the next screen and a drag to the right
        // goes to the previous one, clamped at both ends: with a width of 1000 and a threshold of
        // 0.2, -250 moves forward and -150 snaps back.
        float delta = position.x - touchStart.x;
        int next = currentIndex;
        if (delta < -swipeThreshold * ScreenWidth && currentIndex < screensAll.Count - 1)
            next++;
        else if (delta > swipeThreshold * ScreenWidth && currentIndex > 0)
            next--;

        SwipeTo(next);
    }

    private void SwipeTo(int index)
    {
        // Snaps the parent so the target screen is in view even when the index is unchanged, which
        // undoes a partial drag.
        SetOffset(-index * ScreenWidth);

        if (index != currentIndex)
        {
            // The previous screen is read before currentIndex changes, because CurrentScreen
            // depends on it.
            MMAScreen previous = CurrentScreen;
            currentIndex = index;
            previous.Close();
            CurrentScreen.Open(false);
        }

        // Every screen except the new current one is hidden again, and each screen is told that
        // the slide has finished.
        for (int i = 0; i < screensAll.Count; i++)
        {
            if (i != currentIndex)
                screensAll[i].CullHide();
            screensAll[i].SlideDone();
        }
    }

    private void SetOffset(float x)
    {
        Vector3 position = ScreensParent.transform.localPosition;
        ScreensParent.transform.localPosition = new Vector3(x, position.y, position.z);
    }
    #endregion Swiping

    private void InitScreen(MMAScreen screen)
    {
        if (initedScreens.Contains(screen))
            return;

        initedScreens.Add(screen);
        screen.Init();
        if (initCallback != null)
            initCallback(screen);
    }

    private void ScreenOpened(MMAScreen screen)
    {
        // A screen that isn't in this bundle leaves currentIndex unchanged.
        int index = screensAll.IndexOf(screen);
        if (index >= 0)
            currentIndex = index;
    }

    private void ScreenOpenedEvent(MMAScreen screen)
    {
        // Re-raises each screen's open and close events as the bundle's own, so listeners
        // subscribe once per bundle rather than once per screen.
        if (OnScreenOpened != null)
            OnScreenOpened(screen);
    }

    private void ScreenClosedEvent(MMAScreen screen)
    {
        if (OnScreenClosed != null)
            OnScreenClosed(screen);
    }
}
