/*
 * Opens the fighter-related bundle screens (information, skills, tactics, history, talents, guest
 * coach, roster) and can link them to a countdown that starts a fight. The Open methods write the
 * fighter, opponent, fight type, difficulty and boss flag into static fields. The screen-created
 * delegates and TimeElapsed read those fields later, so an Open call must run before those screens
 * are initialised or the timer fires. When a fighter's additional DTO is missing, it is first
 * loaded through the gym while a loading animation shows, and the screens open in the success
 * callback. For a pre-fight, a counter holds the screens back until both fighters' DTOs are
 * present.
 */
using System;
using Assets.Scripts.User;
using Common.Constants;
using Common.Enums;
using Common.Operations;
using Common.Operations.DataTransferObjects;
using I2.Loc;
using UnityEngine;
using System.Collections.Generic;
using Photon;

public class NavigationBundlesHelper
{
    /// <summary>
    /// Shared state for the current open request; each Open call overwrites it, and the delegates
    /// and TimeElapsed read whatever was written last.
    /// </summary>
    private static FighterInfo currentFighter;
    private static FighterInfo currentOpponent;
    /// <summary>
    /// Written only by OpenPreFightInfoBundleScreens and passed on to StartFight when the timer
    /// elapses.
    /// </summary>
    private static global::System.Byte diffucltyId;

    /// <summary>
    /// Set to QuickFight by OpenFighterInfoBundleScreens, or to the given type by the pre-fight
    /// path; read only by TimeElapsed.
    /// </summary>
    private static FightType currentFightType;
    /// <summary>
    /// Set only by the pre-fight path, so a quick fight started afterwards still sees the last
    /// pre-fight value.
    /// </summary>
    private static bool bossFight = false;

    public static FighterInfo GetCurrentOpponent()
    {
        return currentOpponent;
    }

    public static FighterInfo GetCurrentFighter()
    {
        return currentFighter;
    }

    /// <summary>
    /// Held statically because NewScreenCreatedDelegate receives only the screen; it keeps the last
    /// value passed to OpenFighterInfoBundleScreens.
    /// </summary>
    private static bool allowExternalActions = true;

    /// <summary>
    /// Used at free fight, when a mixed fighter has been selected.
    /// </summary>
    public static void OpenOpponentInfoLimited(FighterInfo theFighter, bool closeCurrent = true, Action actionCompleteLoaded = null)
    {
        // Only the opponent is stored here; currentFighter keeps its earlier value, which
        // NewScreenCreatedDelegateMixedFighters still uses for the skills, tactics and talents
        // screens.
        currentOpponent = theFighter;

        MMAScreen_Type[] fighterScreens = new MMAScreen_Type[2]
{
            MMAScreen_Type.Fighter_Information,
            MMAScreen_Type.Fighter_History
};

        FighterInformation fighterInfo;

        // A missing DTO is loaded first and the screens open in the success callback, with Init's
        // second argument false; when the DTO is already present it is true. On a load error only
        // a popup is shown and actionCompleteLoaded is never called.
        if (currentOpponent.fighterAdditionalDTO == null)
        {
            PopupSystem.Instance.ShowLoadingAnimation();         
            GymManager.Instance.Gym.LoadSingleAdditionalDTO(currentOpponent , () => {
                PopupSystem.Instance.HideLoadingAnimation();

                FighterInformation newOpponentFighterInfo = (FighterInformation)ScreensManager.Instance.OpenNewBundleScreens(fighterScreens, true, false, closeCurrent, true, NewScreenCreatedDelegateMixedFighters);
                newOpponentFighterInfo.Init(currentOpponent, false, false);

                if (actionCompleteLoaded != null)
                {
                    actionCompleteLoaded();
                }
            },
               (errorCode) =>
               {
                   OperationErrorHandler.SimpleMessageShowPopup(errorCode);
               });
        }
        else
        {
            fighterInfo = (FighterInformation)ScreensManager.Instance.OpenNewBundleScreens(fighterScreens, true, false, closeCurrent, true, NewScreenCreatedDelegateMixedFighters);
            fighterInfo.Init(currentOpponent, true, false);

            if (actionCompleteLoaded != null)
            {
                actionCompleteLoaded();
            }
        }

        // Runs after either branch without waiting for the load callback, so the title panel can
        // be opened before the fighter screens exist.
        var titleWithCross = (TitleWithCross)ScreensManager.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true);
        titleWithCross.ChangeTitle( currentOpponent.fighterSimpleDTO.Info.GetFighterInfo().GetFullname() );

    }

    public static void OpenFighterInfoBundleScreens(FighterInfo theFighter, FighterInfo theChallenger, bool closeCurrent = true, int timeBeforeFight = 10, Action actionCompleteLoaded = null , bool _allowExternalActions = true )
    {
        // Stored before any screen opens so the created-screen delegate and the Init calls below
        // all see the same flag.
        allowExternalActions = _allowExternalActions;

        currentFighter = theFighter;
        currentOpponent = theChallenger;

        currentFightType = FightType.QuickFight;

        // Each screen other than Fighter_Information is initialised through
        // NewScreenCreatedDelegate with currentFighter as it is created.
        MMAScreen_Type[] fighterScreens = new MMAScreen_Type[6]
        {
            MMAScreen_Type.Fighter_Information,
            MMAScreen_Type.Fighter_Skills,
            MMAScreen_Type.Fighter_Tactics,
            MMAScreen_Type.Fighter_History,
            MMAScreen_Type.Fighter_Talents,
            MMAScreen_Type.Fighter_GuestCoach
        };

        // On a load failure the error popup also navigates back, and actionCompleteLoaded is
        // skipped.
        if (currentFighter.fighterAdditionalDTO == null)
        { // No additional DTO., then will request for the axiliar DTO and then show the screen
            PopupSystem.Instance.ShowLoadingAnimation();

            GymManager.Instance.Gym.LoadSingleAdditionalDTO(currentFighter, () => {
                PopupSystem.Instance.HideLoadingAnimation();

                FighterInformation fighterInfo = (FighterInformation)ScreensManager.Instance.OpenNewBundleScreens(fighterScreens, true, false, closeCurrent, true, NewScreenCreatedDelegate);
                fighterInfo.Init(currentFighter, true, allowExternalActions);

                if (actionCompleteLoaded != null)
                {
                    actionCompleteLoaded();
                } },
               (errorCode) =>
               {
                   OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
               });
        }
        else
        {
            // Already loaded the fighter additional DTO, no need to ask it again

            FighterInformation fighterInfo = (FighterInformation)ScreensManager.Instance.OpenNewBundleScreens(fighterScreens, true, false, closeCurrent, true, NewScreenCreatedDelegate);
            fighterInfo.Init(currentFighter, true, allowExternalActions );

            if (actionCompleteLoaded != null)
            {
                actionCompleteLoaded();
            }

            // When the bundle has no guest coach screen, Find returns null, and the SetFighterId
            // call throws a NullReferenceException that the empty catch ignores.
            try
            {
                List<MMAScreen> screens = ScreensManager.Instance.CurrentScreen.BundleScreens.ScreensAll;
                // Check if it has a guest coach, to init with the proper info
                GuestCoachScreen gcs = (GuestCoachScreen)screens.Find((p) => p.ScreenType == MMAScreen_Type.Fighter_GuestCoach);
                gcs.SetFighterId(theFighter.ID);
            }
            catch
            {
                // Doesn't contains a guest coach
            }
        }

        // With a challenger, a countdown of timeBeforeFight leads to TimeElapsed and the title
        // shows the challenger. Without one, no timer is set and the title shows the fighter.
        if (theChallenger != null)
        {
            NavigationPanelHelper.SetTimerActionMode(timeBeforeFight, (TimeElapsed));
            NavigationPanelHelper.ChangeCrossPanelTitle(theChallenger.fighterSimpleDTO.Info.GetFighterInfo().GetFullname());
        }
        else
        {
            // Change the name of the cross panel, with the GetFullname
            NavigationPanelHelper.ChangeCrossPanelTitle(theFighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname());
        }
    }

    public static void OpenPreFightInfoBundleScreens(FighterInfo theFighter, FighterInfo theChallenger, FightType fightType, bool closeCurrent = true, int timeBeforeFight = 60, byte difficultyID = 0, Action<TitleWithCross, FighterInformation> actionAfterAOpen = null, bool _isBoss = false )
    {
        // Reset so DTOReceived counts only the two fighters of this call; it reaches 2 once both
        // DTOs are present.
        dtosIn = 0;
        bossFight = _isBoss;

        currentFightType = fightType;
        diffucltyId = difficultyID;

        currentFighter = theFighter;
        currentOpponent = theChallenger;

        MMAScreen_Type[] fighterScreens = new MMAScreen_Type[0];

        // Campaign fights leave out the history screen, which gives 4 screens instead of 5.
        if (fightType != FightType.Campaign)
        {
            fighterScreens = new MMAScreen_Type[5]
            {
            MMAScreen_Type.Fighter_Information,
            MMAScreen_Type.Fighter_History,
            MMAScreen_Type.Fighter_Skills,
            MMAScreen_Type.Fighter_Tactics,
            MMAScreen_Type.Fighter_Talents
            };
        }
        else
        {
            fighterScreens = new MMAScreen_Type[4]
            {
            MMAScreen_Type.Fighter_Information,
            MMAScreen_Type.Fighter_Skills,
            MMAScreen_Type.Fighter_Tactics,
            MMAScreen_Type.Fighter_Talents
            };
        }

        // A DTO that is already loaded raises dtosIn at once. A missing one is requested, and its
        // callback calls DTOReceived with adding true.
        if (currentOpponent.fighterAdditionalDTO == null)
        { // No additional DTO., then will request for the axiliar DTO and then show the screen
            PopupSystem.Instance.ShowLoadingAnimation();

            GymManager.Instance.Gym.LoadSingleAdditionalDTO(currentOpponent, () => {
                PopupSystem.Instance.HideLoadingAnimation();

                DTOReceived(fighterScreens, closeCurrent, actionAfterAOpen, timeBeforeFight, true);

            },
               (errorCode) =>
               {
                   OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
               }
            );

        }
        else
        {
            dtosIn++;
        }

        if (theFighter.fighterAdditionalDTO == null)
        { // No additional DTO., then will request for the axiliar DTO and then show the screen
            PopupSystem.Instance.ShowLoadingAnimation();

            GymManager.Instance.Gym.LoadSingleAdditionalDTO(theFighter, () =>
            {
                PopupSystem.Instance.HideLoadingAnimation();

                DTOReceived(fighterScreens, closeCurrent, actionAfterAOpen, timeBeforeFight, true);

            },
               (errorCode) =>
               {
                   OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
               }
            );

        }
        else
        {
            dtosIn++;
        }

        // Checks the counter right away. If both DTOs are present, dtosIn is 2 and the screens
        // open now. If one is missing, dtosIn is 1 and the screens open when its callback raises
        // it to 2. If both are missing, the first callback makes 1 and the second makes 2.
        DTOReceived(fighterScreens, closeCurrent, actionAfterAOpen, timeBeforeFight, false);
    }

    /// <summary>
    /// The tutorial bundle shows three screens filled with the tutorial opponent data, without
    /// closing the current screen and without any timer, and it returns the bundle to the caller.
    /// </summary>
    public static MMABundleScreens OpenPreFighterInfoTutorialBundleScreens()
    {
        MMAScreen_Type[] fighterScreens = new MMAScreen_Type[3]
       {
            MMAScreen_Type.Fighter_Information,
            MMAScreen_Type.Fighter_Skills,
            MMAScreen_Type.Fighter_Tactics
       };

        var titleWithCross = (TitleWithCross)ScreensManager.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true);
        titleWithCross.ChangeTitle(ScriptLocalization.Screens_Titles.information);

        // No screen-created delegate is passed, so the per-screen Init calls in this class are not
        // made for this bundle.
        FighterInformation fighterInfo = (FighterInformation)ScreensManager.Instance.OpenNewBundleScreens(fighterScreens, true, true, false, true, null);
        fighterInfo.Init(TutorialManager.Instance.OpponentFighterJsonData,false);

        return fighterInfo.BundleScreens;
    }
    /// <summary>
    /// Counts how many of the two pre-fight fighters currently have their additional DTO.
    /// </summary>
    private static int dtosIn = 0;
    private static void DTOReceived(MMAScreen_Type[] fighterScreens, bool closeCurrent, Action<TitleWithCross, FighterInformation> actionAfterAOpen, int timeBeforeFight , bool adding )
    {
        if (adding)
        {
            dtosIn++;
        }

        // An equality test, so the screens open once, when the count first reaches 2; any further
        // adding call would make it 3 and open nothing.
        if (dtosIn == 2)
        {
            TitleWithCross twc = (TitleWithCross)ScreensManager.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true);
            twc.ChangeTitle(ScriptLocalization.Screens_Titles.information);

            FighterInformation fighterInfo = (FighterInformation)ScreensManager.Instance.OpenNewBundleScreens(fighterScreens, true, true, closeCurrent, true, NewScreenCreatedDelegateMixedFighters);

            // The information screen shows the opponent, while the mixed delegate gives skills,
            // tactics and talents to the player's fighter and history to the opponent. The
            // caller's action then receives the title panel and this screen before the countdown
            // is set.
            fighterInfo.Init(currentOpponent, false, false);
            if (actionAfterAOpen != null)
            {
                actionAfterAOpen(twc, fighterInfo);
            }
            // When the countdown ends, TimeElapsed starts the fight with the stored fighters,
            // difficulty, type and boss flag.
            twc.SetTimerActionMode(timeBeforeFight, (TimeElapsed));
        }
    }

    public static FighterSelectRoaster OpenRosterBundleScreens(bool closeCurrent = true, bool showRecruit = true)
    {
        // Opens the roster as a single screen, sets the cross panel title and hands showRecruit to
        // the roster's Init.
        FighterSelectRoaster fighterSelectRoaster = (FighterSelectRoaster)ScreensManager.Instance.OpenNewBundleScreen(MMAScreen_Type.Roster_Index, true, false, closeCurrent, true);

        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.roster);
        fighterSelectRoaster.Init(showRecruit);

        return fighterSelectRoaster;
    }

    /// <summary>
    /// Passed to OpenNewBundleScreens and called with each created screen. Fighter_Information is
    /// not handled here because the callers Init it directly.
    /// </summary>
    private static void NewScreenCreatedDelegate(MMAScreen theScreen)
    {
        MMAScreen_Type type = theScreen.ScreenType;
        switch (type)
        {
            case MMAScreen_Type.Fighter_Skills:
                FighterSkills skills = (FighterSkills)theScreen;
                skills.Init(currentFighter, allowExternalActions);
                break;
            case MMAScreen_Type.Fighter_Tactics:
                {
                    FighterTactics tactics = (FighterTactics)theScreen;
                    // This delegate initialises tactics with true; the mixed-fighter delegate uses
                    // false.
                    tactics.Init(currentFighter, true);
                }
                break;
            case MMAScreen_Type.Fighter_History:
                {
                    FighterHistory history = (FighterHistory)theScreen;
                    history.Init(currentFighter);
                }
                break;
            case MMAScreen_Type.Fighter_Talents:
                {
                    Talents talents = (Talents)theScreen;
                    talents.Init(currentFighter);
                }
                break;
            case MMAScreen_Type.Fighter_GuestCoach:
                ((GuestCoachScreen)theScreen).SetFighterId(currentFighter.ID);
                break;
        }
    }

    /// <summary>
    /// Used when the bundle mixes both fighters. Skills and tactics get false, history shows
    /// currentOpponent, and any guest coach screen is left uninitialised.
    /// </summary>
    private static void NewScreenCreatedDelegateMixedFighters(MMAScreen theScreen)
    {
        MMAScreen_Type type = theScreen.ScreenType;
        switch (type)
        {
            case MMAScreen_Type.Fighter_Skills:
                FighterSkills skills = (FighterSkills)theScreen;
                skills.Init(currentFighter, false);
                break;
            case MMAScreen_Type.Fighter_Tactics:
                {
                    FighterTactics tactics = (FighterTactics)theScreen;
                    tactics.Init(currentFighter, false);
                }
                break;
            case MMAScreen_Type.Fighter_History:
                {
                    FighterHistory history = (FighterHistory)theScreen;
                    history.Init(currentOpponent);
                }
                break;
            case MMAScreen_Type.Fighter_Talents:
                {
                    Talents talents = (Talents)theScreen;
                    talents.Init(currentFighter);
                }
                break;
        }
    }

    /// <summary>
    /// Closes the current navigation panel, then opens the loading screen, and only then starts the
    /// fight.
    /// </summary>
    private static void TimeElapsed()
    {
        ScreensManager.Instance.CurrentNavigationPanel.Close(true);
        ScreensManager.Instance.OpenNewBundleScreen(MMAScreen_Type.LoadingScene, true, false, true, true);

        FightManager.Instance.StartFight(currentFighter, currentOpponent, diffucltyId, currentFightType , bossFight );
    }

    public static void OpenNotReadyScreen()
    {
        ScreensManager.Instance.OpenNewBundleScreen(MMAScreen_Type.NotReady, true, false, true, true);
    }
}
