/*
 * Builds the fight-mode menu with four big tiles (quick match, campaign, tournament and gym vs
 * gym) and routes their taps to handlers bound by method name. A tutorial flag, set through
 * OnActivateTutorial, blocks the schedule, tournament and campaign handlers. It also turns a
 * quick-match tap into the tutorial's own callback. When the screen is sequenced, the tiles
 * animate in their creation order.
 */
using Common.Enums;
using System;
public class FightIndex : GridScreen
{
    /// <summary>
    /// Kept so the tutorial highlight can be applied after the tiles exist.
    /// </summary>
    GIBigSelect quickItem;

    bool _isTutorialActive;

    /// <summary>
    /// Tutorial callback stored by OnActivateTutorial; OnQuickFight invokes it only while the
    /// tutorial is active.
    /// </summary>
    System.Action onTapQuickMatch;

    public override void Init()
    {
        base.Init();
        FillMatchTypes();
    }
    void FillMatchTypes()
    {
        quickItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        // EventDelegate binds each handler by its name string, so these names must stay in step
        // with the methods below.
        quickItem.Init(I2.Loc.ScriptLocalization.Screens_Titles.quickMatch, new EventDelegate(this, "OnQuickFight"), MMAScreen_Type.Fight_Quick_FighterSelect, "BigSelect_QuickFight", textureScale: 0.77f, atlas: _screenAtlas);
        GIBigSelect campaignItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        campaignItem.Init(I2.Loc.ScriptLocalization.Screens_Titles.campain, new EventDelegate(this, "OnCampaign"), MMAScreen_Type.Fight_Campaign_Index, "BigSelect_Campaign", textureScale: 0.77f, atlas: _screenAtlas);
        GIBigSelect tournamentItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        tournamentItem.Init("Coming soon...", new EventDelegate(this, "OnTournament"), MMAScreen_Type.Fight_Gym_FightersSelect, "BigSelect_TopFighter", textureScale: 0.64f, atlas: _screenAtlas);
        GIBigSelect gymItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        gymItem.Init("Gym vs Gym", new EventDelegate(this, "OnGVSG"), MMAScreen_Type.Fight_Gym_FightersSelect, "MidSelect_GymVsGym", textureScale: 1.03f, atlas: _screenAtlas);
        // Covers the tutorial being activated before the tiles were built; OnActivateTutorial
        // covers the other order.
        if (isTutorialActive)
            quickItem.ActivateTutorial();
        if (sequenced)
        {
            System.Collections.Generic.List<GridItem> items = new System.Collections.Generic.List<GridItem>();
            items.Add(quickItem);
            items.Add(campaignItem);
            items.Add(tournamentItem);
            items.Add(gymItem);
            StartCoroutine(PlaySequence(items));
        }
    }

    /// <summary>
    /// No tile in this screen is bound to this handler. It opens the fight history screen unless
    /// the tutorial is active.
    /// </summary>
    public void OnFigthSchedule()
    {
        if (isTutorialActive)
            return;

        AllFightersHistory achievementsScreen = (AllFightersHistory)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.AllHistory, true, false);
        achievementsScreen.Init();
    }

    public void OnQuickFight()
    {
        // During the tutorial the tap goes only to the stored callback, instead of opening the
        // difficulty screen.
        if (isTutorialActive)
        {
            onTapQuickMatch();
        }
        else
        {
            Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross);
            Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Quick_Difficulty);
        }
    }

    public void OnTournament()
    {
        if (isTutorialActive)
            return;

        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Game_Popup.tournamentsComing);
    }

    public void OnCampaign()
    {
        if (isTutorialActive)
            return;

        Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross);
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Campaign_Index);
    }

    /// <summary>
    /// Not gated by the tutorial flag. The selection screen opens only after the disclaimer popup's
    /// callback runs.
    /// </summary>
    public void OnGVSG()
    {
        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Game_Popup.gvsgDisclaimer, delegate ()
        {
            Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross);
            FightersSelect quickSelectScreen = (FightersSelect)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Gym_FightersSelect);
            quickSelectScreen.Init(30);
        });
    }
    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.selectMatchType);
        base.RefreshScreen();
    }

    bool isTutorialActive
    {
        get
        {
            return _isTutorialActive;
        }
        set
        {
            _isTutorialActive = value;
        }
    }

    /// <summary>
    /// The callback is stored before the flag is set. quickItem must already exist, so this call
    /// has to follow Init.
    /// </summary>
    public void OnActivateTutorial(System.Action onAction)
    {
        onTapQuickMatch = onAction;
        isTutorialActive = true;
        quickItem.ActivateTutorial();
    }

}
