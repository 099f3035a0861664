using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.User;
using UnityEngine;

// Scrollable grid of the gym's fighters (or the given ones) with a recruit button.
public class FightersTable : MonoBehaviour
{
    public delegate void HeavyListReceiver(SortedList<long, FighterInformationElements> fighterElements);

    [SerializeField]
    protected UIGrid fighterGrid;
    [SerializeField]
    protected GameObject fighterItem;
    [SerializeField]
    protected UIScrollView scrollView;
    [SerializeField]
    protected GameObject recruitButton;
    [SerializeField]
    protected UILabel rosterCountLabel;
    [SerializeField]
    protected GameObject noFightersObject;

    protected Dictionary<long, FighterInfo> spawnFighters;
    protected Action<FighterInformationElements> FighterSelectAction;
    protected Action<FighterInformationElements, bool> FighterTickSelectAction;
    protected Action elementsLoaded;

    private MMAScreen_Type navScreen;
    private Action onRecruitTutorial;
    private Action onFighterTutorial;
    private TutorialHighlight tutorialHighlight;

    public SortedList<long, FighterInformationElements> FighterElements { get; private set; }

    // fighters: Fighters to show, the gym's fighters when null
    // onTableUpdated: Called after a fighter has been ticked
    public void Init(Dictionary<long, FighterInfo> fighters, Action<FighterInformationElements> fighterSelectAction, Action<FighterInformationElements, bool> fighterTickSelectAction,
        MMAScreen_Type navScreen, Action onTableUpdated, bool showRecruit, bool isGymFighters, Action _elementsLoaded = null)
    {
        this.navScreen = navScreen;
        elementsLoaded = _elementsLoaded;
        // Keeps the dictionary itself, not a copy, so later changes to it are what CheckNoFighters
        // sees.
        spawnFighters = fighters != null ? fighters : Singleton<GymManager>.Instance.Gym.AllFighters;
        FighterSelectAction = fighterSelectAction;
        // Reset on every Init so that a tick handler from an earlier Init does not carry over.
        FighterTickSelectAction = null;
        if (fighterTickSelectAction != null)
        {
            // Runs the caller's handler first, then onTableUpdated.
            FighterTickSelectAction = (element, isSelected) =>
            {
                fighterTickSelectAction(element, isSelected);
                if (onTableUpdated != null)
                    onTableUpdated();
            };
        }

        recruitButton.SetActive(showRecruit);
        // The fighter item prefab carries a RosterFighterInformation, as the tutorial's table takes it (prefab data are not written)
        fighterItem.GetComponent<RosterFighterInformation>();
        // Elements arrive later through GetFighterElements. Until then FighterElements is null,
        // which ResetStatuses and the tutorial check.
        StartCoroutine(ScreenElementsManager.PopulateFighters(fighterGrid, fighterItem, spawnFighters, OnFighterClicked, FighterTickSelectAction, GetFighterElements));
        // Counts the gym's owned fighters, not spawnFighters, so the label shows the roster
        // whatever list is displayed.
        CheckFullRoster();
        CheckNoFighters();
    }

    protected void GetFighterElements(SortedList<long, FighterInformationElements> fighterElements)
    {
        FighterElements = fighterElements;

        // Each element navigates to the screen given to Init.
        foreach (var element in fighterElements.Values)
            element.GetComponent<NavigationScreenElement>().SetScreenNavigateTo(navScreen);

        if (elementsLoaded != null)
            elementsLoaded();
    }

    // Shows the roster's fill and disables recruiting when the gym's roster is full
    public void CheckFullRoster()
    {
        var gym = Singleton<GymManager>.Instance.Gym;
        int maxRoster = gym.CurrentGymTypeGRSI.MaxRoster;
        int fightersCount = gym.OwnedFighters.Count();
        rosterCountLabel.text = string.Format("{0}/{1}", fightersCount, maxRoster);
        // At 10/10 the button stays visible, but its collider is off and taps do nothing.
        recruitButton.GetComponent<Collider>().enabled = fightersCount < maxRoster;
    }

    protected void CheckNoFighters()
    {
        // Shown for a null or an empty fighter list.
        noFightersObject.SetActive(spawnFighters == null || spawnFighters.Count == 0);
    }

    public void ResetScroll()
    {
        scrollView.ResetPosition();
    }

    public void ResetStatuses()
    {
        if (FighterElements == null)
            return;

        foreach (var element in FighterElements.Values)
            element.UpdateData(element.FighterBase);
    }

    public void HideRecruitButton()
    {
        recruitButton.SetActive(false);
    }

    // Recruit button handler
    public void OnRecruit()
    {
        RemoveTutorialHighlight();
        if (onRecruitTutorial != null)
        {
            // The handler is cleared before it is called, so it runs once and a nested OnRecruit
            // takes the normal path.
            Action action = onRecruitTutorial;
            onRecruitTutorial = null;
            action();
            return;
        }

        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Roster_Recruit, true, false, true, true);
    }

    private void OnFighterClicked(FighterInformationElements element)
    {
        if (onFighterTutorial != null)
        {
            // Same one-shot rule as OnRecruit: the fighter tap goes to the tutorial once.
            RemoveTutorialHighlight();
            Action action = onFighterTutorial;
            onFighterTutorial = null;
            action();
            return;
        }

        if (FighterSelectAction != null)
            FighterSelectAction(element);
    }

    #region Tutorial
    // Highlights the recruit button; fillWithTutorialFighters shows the tutorial's fighters
    public void OnActivateRecruitTutorial(Action onRecruit, bool fillWithTutorialFighters)
    {
        onRecruitTutorial = onRecruit;
        recruitButton.SetActive(true);

        if (fillWithTutorialFighters)
        {
            // Tutorial fighters come back through GetFighterElements and replace FighterElements.
            StartCoroutine(ScreenElementsManager.PopulateTutorialFighters(fighterGrid, fighterItem,
                Singleton<TutorialManager>.Instance.TutorialTableFightersData.Fighters, OnFighterClicked, null, GetFighterElements));
        }

        RemoveTutorialHighlight();
        tutorialHighlight = ScreenElementsHelper.GetWidgetHighlight(recruitButton.GetComponent<UIWidget>());
    }

    // Highlights the first fighter; tapping a fighter calls onFighterTap
    public void OnActivateRecruitTutorialSecond(Action onFighterTap)
    {
        onFighterTutorial = onFighterTap;

        RemoveTutorialHighlight();
        // No highlight is made if the elements have not been loaded yet.
        if (FighterElements != null && FighterElements.Count > 0)
            tutorialHighlight = ScreenElementsHelper.GetWidgetHighlight(FighterElements.Values[0].GetComponent<UIWidget>());
    }

    private void RemoveTutorialHighlight()
    {
        if (tutorialHighlight != null)
        {
            // Destroyed before a new highlight is made, so at most one exists.
            Destroy(tutorialHighlight.gameObject);
            tutorialHighlight = null;
        }
    }
    #endregion Tutorial
}
