/*
 * Campaign version of the fighter picker. Init adds a fighters table as a child, initialises it
 * with ClickFighter as the click handler, and starts icon preloading for the gym's full fighter
 * list. The parameterised Init records the cooldown flag and runs the base class Init. It then
 * stores the click callback only when one is given, while the tick callback is stored even if
 * null. Resource loading needs no extra step here, and both tutorial methods pass their callbacks
 * straight to the table.
 */
using System.Collections.Generic;
using Assets.Scripts.User;
using I2.Loc;
using UnityEngine;

public class FighterSelectCampaign : FighterSelect
{
    private FighterInfo currentFighter;

    public override void Init()
    {
        FightersTable = NGUITools.AddChild(gameObject, FightersTablePrefab.gameObject).GetComponent<FightersTable>();
        FightersTable.Init(null, ClickFighter, null, MMAScreen_Type.NotReady, null, true, true);

        Singleton<IconManager>.Instance.PreloadFightersFromList(Singleton<GymManager>.Instance.Gym.AllFighters, this, false);
    }

    public override void OnResoursesLoaded()
    {
    }

    public override void Init(Dictionary<long, FighterInfo> fighterInfos, System.Action<FighterInfo> fighterClickCallback, System.Action<FighterInfo, bool> fighterTickClickCallback, bool _ignoreCD, bool IsRecruit, bool isGymFighters, MMAScreen_Type navScreen)
    {
        // ignoreCD is set before base.Init() so that call already runs with the new value.
        ignoreCD = _ignoreCD;
        base.Init();

        // A null callback leaves the previously assigned FighterClickCallback in place.
        if (fighterClickCallback != null)
            FighterClickCallback = fighterClickCallback;
        FighterTickClickCallback = fighterTickClickCallback;
    }

    void OnFighterClick(FighterInfo theFighter)
    {
        if (FighterClickCallback != null)
            FighterClickCallback(theFighter);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.fighterSelect);

    }

    public void OnActivateRecruitTutorial(System.Action onRecruitActions, bool spawnBundleFighters)
    {
        FightersTable.OnActivateRecruitTutorial(onRecruitActions, spawnBundleFighters);
    }

    public void OnActivateRecruitTutorialSelectFighter(System.Action onRecruitActions, System.Action<FighterInformation> _onOpenScreen)
    {
        FightersTable.OnActivateRecruitTutorialSecond(onRecruitActions);
    }
}
