/*
 * Roster version of the fighter picker. Init(bool) sets the cooldown and recruit flags, sends
 * clicks to OnFighterClick and creates the table; outside the tutorial it also preloads icons for
 * all gym fighters. When loading ends, OnResoursesLoaded either starts the recruit tutorial on the
 * table or, if the screen is not yet inited, initialises the table; base.Init() runs in both
 * cases. Tutorial entry stores its callback and fill flag before preloading from tutorial
 * appearance data, because OnResoursesLoaded reads those fields. Clicking a fighter opens its info
 * screens, and returning to this screen refreshes it after a delay.
 */
using Assets.Scripts.User;
using Common.Constants;
using Common.Operations.DataTransferObjects;
using I2.Loc;
using UnityEngine;

public class FighterSelectRoaster : FighterSelect
{
    private FighterInfo currentFighter;
    private System.Action onRecruitActions;
    private bool fillWithTutorialFighters;
    private System.Action onOpenScreen;

    /// <summary>
    /// Left empty, so the table is only created through Init(bool).
    /// </summary>
    public override void Init()
    {
    }

    public void Init(bool IsRecruit = true)
    {
        ignoreCD = true;
        showRecruit = IsRecruit;
        FighterClickCallback = OnFighterClick;
        FightersTable = NGUITools.AddChild(gameObject, FightersTablePrefab.gameObject).GetComponent<FightersTable>();

        // During the tutorial no preload starts here; OnActivateRecruitTutorial starts one from
        // tutorial data instead.
        if (!Singleton<TutorialManager>.Instance.isTutorial)
            Singleton<IconManager>.Instance.PreloadFightersFromList(Singleton<GymManager>.Instance.Gym.AllFighters, this, false);
    }

    public override void OnResoursesLoaded()
    {
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            FightersTable.OnActivateRecruitTutorial(onRecruitActions, fillWithTutorialFighters);
        }
        else if (!isInited)
        {
          FightersTable.Init(null, ClickFighter, null, MMAScreen_Type.Fighter_Information, null, showRecruit, true);
        }
        // Runs on both paths, after the table has been set up.
        base.Init();
    }

    void OnFighterClick(FighterInfo theFighter)
    {
        currentFighter = theFighter;
        // onOpenScreen stays null unless OnActivateRecruitTutorialSelectFighter has set it.
        NavigationBundlesHelper.OpenFighterInfoBundleScreens(currentFighter, null, true, 10, onOpenScreen);
    }

    public override void ReturnTo(bool shouldAnimate = true)
    {
        base.ReturnTo(shouldAnimate);
        // Invoke looks the method up by name, so the string must match RefreshScreen exactly; the
        // refresh happens 0.5 seconds after returning.
        Invoke("RefreshScreen", 0.5f);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.roster);
        FightersTable.ResetScroll();
    }

    public void OnActivateRecruitTutorial(System.Action _onRecruitActions, bool _fillWithTutorialFighters)
    {
        // These fields are read in OnResoursesLoaded, so they must be set before the preload below
        // can finish.
        onRecruitActions = _onRecruitActions;
        fillWithTutorialFighters = _fillWithTutorialFighters;

        Singleton<IconManager>.Instance.PreloadFightersFromBytes(Singleton<TutorialManager>.Instance.TutorialData.MemberAppearances, this, false);
    }

    public void OnActivateRecruitTutorialSelectFighter(System.Action onRecruitActions, System.Action _onOpenScreen)
    {
        onOpenScreen = _onOpenScreen;
        FightersTable.OnActivateRecruitTutorialSecond(onRecruitActions);
    }
}
