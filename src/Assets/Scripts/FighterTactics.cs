/*
 * Builds a scrollable tactics screen for one fighter. For each stored discipline that has tactics,
 * it adds a discipline panel with sliders, then has TacticOutcomeHandler compute outcome sliders
 * from the loaded tactic values. Dragging a slider sends its value to the outcome handler.
 * Releasing it marks the tactics dirty and redraws every outcome grid. Closing the screen sends
 * the fighter's tactics dictionary to the server, but only when it is dirty, the fighter is
 * recruited and no tutorial runs. The tutorial region blocks all sliders except those that match
 * given tactic ids, checks them against target values and reports each step through stored
 * callbacks.
 */
using Assets.Scripts.User;
using Common.Models;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;

public class FighterTactics : MMAScreen
{
    private List<TacticsSlider> tacticsSliderList = new List<TacticsSlider>();
    private FighterInfo currentFighter;
    private TacticOutcomeHandler outcomeHandler;

    [SerializeField]
    private GameObject stringBarPrefab;
    [SerializeField]
    private GameObject percentBarPrefab;
    [SerializeField]
    private GameObject disciplinePrefab;
    [SerializeField]
    private UIScrollView scrollView = null;

    private UIGrid disciplineGrid = null;
    /// <summary>
    /// Fetched lazily from the scroll view's own GameObject on first access, then cached in the
    /// field above.
    /// </summary>
    private UIGrid DisciplineGrid
    {
        get
        {
            if (disciplineGrid == null)
            {
                disciplineGrid = scrollView.gameObject.GetComponent<UIGrid>();
            }
            return disciplineGrid;
        }
    }

    /// <summary>
    /// Becomes true only when a slider is released, and is cleared again by the fighter Init, so an
    /// untouched screen sends nothing on close.
    /// </summary>
    private bool shouldSaveTactics = false;


    private Action OnTutorialCompleteAction;
    private List<TacticsDiscipline> tacticsDisciplineList = new List<TacticsDiscipline>();
    private List<TacticsSlider> tutorialSliderList;
    private TutorialArrow scrollArrow;
    private Dictionary<TacticsSlider, float> tacticsSliderCheckList;
    /// <summary>
    /// Largest absolute gap between a slider's normalized value and its tutorial target that still
    /// counts as reached; for a target of 0.5, a value of 0.495 passes and 0.52 does not.
    /// </summary>
    private float tutorialCheckError = 0.01010101f;

    [SerializeField]
    private GameObject takeDownDefanceGameObject;
    private Action OnTacticOpenAction;
    private Action OnScrolledAction;


    /// <summary>
    /// Order matters here. The outcome handler must be fetched before GenerateSliders, which calls
    /// its CreateTempOutComeTable. The fighter must be stored first because InitSlider reads
    /// currentFighter.Tactics. Afterwards, icons for this single fighter are requested with this
    /// screen passed along.
    /// </summary>
    public void Init(FighterInfo fighter, bool mode3D)
    {
        currentFighter = fighter;
        outcomeHandler = GetComponent<TacticOutcomeHandler>();
        shouldSaveTactics = false;

        GenerateSliders();

        foreach (TacticsDiscipline discipline in tacticsDisciplineList)
        {
            discipline.outcomeSliderGrid.GenerateOutcomeSliders(outcomeHandler.AllOutcomes);
        }

        InitialUpdateOutcome();

        IconManager iconManager = Singleton<IconManager>.Instance;
        var fightersTodownload = new Dictionary<long, FighterInfo>() { { fighter.ID, fighter } };
        iconManager.PreloadFightersFromList(fightersTodownload, this, true);
    }

    /// <summary>
    /// LoadTutorialValues runs first so that currentFighter and its Tactics exist before the
    /// sliders read them.
    /// </summary>
    public void Init(FighterInfoJsonData tutorialData)
    {
        LoadTutorialValues(tutorialData);

        outcomeHandler = GetComponent<TacticOutcomeHandler>();
        GenerateSliders();

        foreach (TacticsDiscipline discipline in tacticsDisciplineList)
        {
            discipline.outcomeSliderGrid.GenerateOutcomeSliders(outcomeHandler.AllOutcomes);
        }

        InitialUpdateOutcome();
    }


    /// <summary>
    /// Reuses a realtime fighter texture if one already exists. Otherwise it requests a new one,
    /// and training fighters get the STRENGTH move with the "Spine2" argument.
    /// </summary>
    private void Load3DDelayed()
    {
        var existingRT = Singleton<IconManager>.Instance.GetExistingRealtimeFighter();
        if (existingRT == null)
        {
            if (currentFighter.IsTraining)
            {
                SetFighterTexture((Singleton<IconManager>.Instance.GetRealTimeTextureByFighter(currentFighter.fighterSimpleDTO, false, new UI_Fighter_Moves[] { UI_Fighter_Moves.STRENGTH }, "Spine2")));
            }
            else
            {
                SetFighterTexture(Singleton<IconManager>.Instance.GetRealTimeTextureByFighter(currentFighter.fighterSimpleDTO, false));
            }
        }
        else
        {
            SetFighterTexture(existingRT);
        }
    }

    public override void OnResoursesLoaded()
    {
        SetFighterTexture(Singleton<IconManager>.Instance.GetIcon(IconType.FighterStand, currentFighter.IconID));
        base.OnResoursesLoaded();
    }

    /// <summary>
    /// Every discipline panel receives the same texture.
    /// </summary>
    public void SetFighterTexture(Texture fighterRT)
    {
        foreach (TacticsDiscipline discipline in tacticsDisciplineList)
        {
            discipline.SetFighterTexture(fighterRT);
        }
    }


    /// <summary>
    /// Wires the drag, release and value callbacks and registers the slider, so that
    /// InitialUpdateOutcome and the tutorial lookups can find it.
    /// </summary>
    private void InitSlider(TacticsSlider tacticsSlider, TacticsDiscipline ds, List<KeyValuePair<byte, TacticGRSI>> tacticsList, string title)
    {
        tacticsSlider.Init(ds, tacticsList, currentFighter.Tactics, title, SliderInfoButtonAction);

        tacticsSlider.onDragging = DisplaySliderDescription;
        tacticsSlider.onReleased = ReturnSliderDescription;

        tacticsSlider.onValueChanged = UpdateTactics;

        tacticsSliderList.Add(tacticsSlider);
    }
    /// <summary>
    /// Rebuilds both lists from the scroll view's current children instead of from generation
    /// order, rewires the same callbacks and resets each slider.
    /// </summary>
    public void ResetSliders()
    {

        tacticsDisciplineList =
              scrollView.gameObject.GetComponentsInChildren<TacticsDiscipline>().ToList();

        tacticsSliderList =
                scrollView.gameObject.GetComponentsInChildren<TacticsSlider>().ToList();
        tacticsSliderList.ForEach(s =>
        {
            s.onDragging = DisplaySliderDescription;
            s.onReleased = ReturnSliderDescription;

            s.onValueChanged = UpdateTactics;
            s.Reset();
        });
    }

    /// <summary>
    /// Disciplines with no tactics get no panel. Within a panel, group 3 yields one percent slider
    /// per tactic, titled with the tactic name. Any other group yields one preset slider holding
    /// all its tactics sorted by GroupOrder and titled with the group name. For example, two
    /// tactics in group 3 plus three in group 1 give three sliders.
    /// </summary>
    public void GenerateSliders()
    {
        outcomeHandler.CreateTempOutComeTable();

        foreach (KeyValuePair<byte, TacticDisciplineGRSI> discipline in Obravel.Storage.Storage.GetGrid<TacticDisciplineGSI>().Values)
        {
            var disciplineTactics = Obravel.Storage.Storage.GetGrid<TacticGSI>().Values.Where(x => x.Value.DisciplineId == discipline.Key).ToList();

            if (disciplineTactics.Count == 0)
            {
                continue;
            }

            TacticsDiscipline instaGameDis = NGUITools.AddChild(scrollView.gameObject, disciplinePrefab).GetComponent<TacticsDiscipline>();
            instaGameDis.Init(discipline.Key);
            tacticsDisciplineList.Add(instaGameDis);

            foreach (KeyValuePair<byte, TacticGroupGRSI> group in Obravel.Storage.Storage.GetGrid<TacticGroupGSI>().Values)
            {
                var tacticList = disciplineTactics.Where(x => x.Value.TacticGroupId == group.Key).ToList();

                if (tacticList.Count == 0)
                {
                    continue;
                }

                if (group.Key == 3)
                {
                    foreach(var tactic in tacticList)
                    {
                        TacticsSliderDefault percentBar = NGUITools.AddChild(instaGameDis.disciplineGrid.gameObject, percentBarPrefab).GetComponent<TacticsSliderDefault>();
                        InitSlider(percentBar, instaGameDis, new List<KeyValuePair<byte, TacticGRSI>>() { tactic }, tactic.Value.Name);
                    }
                }
                else
                {
                    tacticList.Sort((x, y) => x.Value.GroupOrder.CompareTo(y.Value.GroupOrder));
                    TacticsSliderPreSet preSetBar = NGUITools.AddChild(instaGameDis.disciplineGrid.gameObject, stringBarPrefab).GetComponent<TacticsSliderPreSet>();
                    InitSlider(preSetBar, instaGameDis, tacticList, @group.Value.Name);
                }


            }
        }
        // Grids are enabled only after all children are added, so they lay out the finished set.
        DisciplineGrid.enabled = true;
        foreach (TacticsDiscipline discipline in tacticsDisciplineList)
        {
            // A panel with more than four sliders switches to a cell height of 110; with exactly
            // four it keeps the prefab's height.
            if (discipline.disciplineGrid.GetChildList().Count > 4)
            {
                discipline.disciplineGrid.cellHeight = 110;
            }
            discipline.disciplineGrid.enabled = true;
        }
    }

    /// <summary>
    /// Guarded because GetComponent may have found no outcome handler.
    /// </summary>
    public void DisplaySliderDescription(TacticsSlider ts)
    {
        if (outcomeHandler != null)
        {
            outcomeHandler.SliderChanged(ts);
        }
    }

    /// <summary>
    /// The tactics are marked dirty even during the tutorial, but the grid refresh is skipped
    /// there.
    /// </summary>
    public void ReturnSliderDescription(TacticsSlider ts)
    {
        shouldSaveTactics = true;
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            return;
        }
        RefreshAllOutcomeGrids();
    }

    /// <summary>
    /// While the info button is held, the discipline shows the slider's name and description in
    /// place of its outcome grid. On release, the slider's outcome is recomputed before the grid is
    /// shown again.
    /// </summary>
    private void SliderInfoButtonAction(TacticsSlider ts, bool pressed)
    {
        if (pressed)
        {
            ts.Discipline.UpdateLables(ts.CurrentData.Name, ts.CurrentData.Description);
            ts.Discipline.ToggleText(true);
            ts.Discipline.outcomeSliderGrid.Hide();
        }
        else
        {
            outcomeHandler.SliderChanged(ts);
            ts.Discipline.outcomeSliderGrid.Show();
            ts.Discipline.ToggleText(false);
        }
    }

    private void RefreshAllOutcomeGrids()
    {
        foreach (TacticsDiscipline discipline in tacticsDisciplineList)
        {
            discipline.outcomeSliderGrid.UpdateAll();
        }
    }
    private void UpdateTactics(TacticsSlider ts)
    {

    }

    /// <summary>
    /// Feeds every slider's loaded value to the handler and then refreshes all grids once, so the
    /// outcomes match the stored tactics before any input.
    /// </summary>
    private void InitialUpdateOutcome()
    {
        foreach (TacticsSlider slider in tacticsSliderList)
        {
            outcomeHandler.SliderChanged(slider);
        }
        RefreshAllOutcomeGrids();
    }


    /// <summary>
    /// Creates a placeholder fighter if none is set. Tactic entries are added by StorageTacticId,
    /// so for a duplicate id the first value is kept.
    /// </summary>
    void LoadTutorialValues(FighterInfoJsonData fighterData)
    {
        if (currentFighter == null)
        {
            currentFighter = new FighterInfo(null) ;
        }
        foreach (FighterTacticsEntryJson tactic in fighterData.FighterTactics)
        {
            if (!currentFighter.Tactics.ContainsKey(tactic.StorageTacticId))
            {
                currentFighter.Tactics.Add(tactic.StorageTacticId, tactic.Value);
                foreach (TacticsSlider ts in tacticsSliderList)
                {
                    if (ts.AllTacticIds.Contains(tactic.StorageTacticId))
                    {
                        break;
                    }

                }
            }
        }
    }

    /// <summary>
    /// During the tutorial nothing is sent. Otherwise the request carries the whole Tactics
    /// dictionary, and both the success and the error callback only write logs.
    /// </summary>
    public void SaveTactics()
    {
        if(Singleton<TutorialManager>.Instance.isTutorial)
        {

            return;
        }


        if (shouldSaveTactics && (currentFighter).IsRecruited)
        {
            Log.i("[Fighter tactics] SaveTactics");
            CustomNetwork.Operations.UpdateFighterTacticOp.SendRequest(
                (UpdateFighterTacticResponse response) =>
                    {
                        Log.i("[Fighter tactics] UpdateFighterTacticRequest succeded");
                    },
                    new UpdateFighterTacticRequest(currentFighter.ID, currentFighter.Tactics),
                    (short errorCode) =>
                    {
                        OperationErrorHandler.OnlyWriteLogs(errorCode);
                    },
                    null
            );
        }
        else
        {
            Log.i("[Fighter tactics] Tactics not de updated.");
        }
    }

    /// <summary>
    /// The save runs after the base close and the portrait stop, and it uses the tactics as edited
    /// on this screen.
    /// </summary>
    public override void Close()
    {
        base.Close();
        BodyRenderSceneHelper.StopRenderingPortrait();
        SaveTactics();
    }

    /// <summary>
    /// A tutorial open callback, if set, runs on every refresh. Destroyed discipline entries
    /// compare equal to null in Unity, hence the guard.
    /// </summary>
    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.gameplan, false, Color.red);
        base.RefreshScreen();


        if (OnTacticOpenAction != null)
        {
            OnTacticOpenAction();
        }

        tacticsDisciplineList.ForEach(d => { if(d!=null) d.ResetDisciplineTexts(); });

    }

    #region TUTORIAL 

    /// <summary>
    /// Blocks every slider and then unblocks only those sharing an id with the checklist. Each of
    /// these takes the target of the first shared id; for example, slider ids {4,5} with checklist
    /// {5: 0.8} give a target and ghost at 0.8. Both scroll views are then disabled so that only
    /// the sliders move.
    /// </summary>
    public void ActivateTutorialPart(Action onCompleteAction, Dictionary<byte, float> tacticsIDCheckList, bool showArrow = true)
    {
        tacticsSliderCheckList = new Dictionary<TacticsSlider, float>();
        tacticsSliderList.ForEach(x => { x.RemoveTutorialChangeDelegate(); x.Block(); });
        OnTacticOpenAction = null;

        OnTutorialCompleteAction = onCompleteAction;

        tutorialSliderList = tacticsSliderList.FindAll(x => x.AllTacticIds.Intersect(tacticsIDCheckList.Keys).ToList().Count > 0);

        tutorialSliderList.ForEach(x =>
            {
                x.AddValueChangedDelegate(TutorialSliderChanged);
                var checklistIds = x.AllTacticIds.Intersect(tacticsIDCheckList.Keys);
                tacticsSliderCheckList.Add(x, tacticsIDCheckList[checklistIds.First()]);
                x.SetupGhost(tacticsIDCheckList[checklistIds.First()]);
                x.UnBlock();
            }
       );

        


        HighlightTutorialSliders();



        scrollView.enabled = false;
        transform.parent.GetComponent<UIScrollView>().enabled = false;

    }

    /// <summary>
    /// Puts each matching slider back to the normalized midpoint, 0.5.
    /// </summary>
    public void TutorialResetSliders(byte[] tacticsIDCheckList)
    {

        tutorialSliderList = tacticsSliderList.FindAll(x => x.AllTacticIds.Intersect(tacticsIDCheckList).ToList().Count > 0);
        tutorialSliderList.ForEach(x=>x.ValueNorm = 0.5f);

    }

    private void HighlightTutorialSliders()
    {

        tutorialSliderList.ForEach(x => x.TutorialHighlight(true));
    }

    private void LowlightTutorialSliders()
    {

        tutorialSliderList.ForEach(x => x.TutorialHighlight(false));
    }

    /// <summary>
    /// All tutorial sliders must be within tolerance at the same time. With a target of 0.8, a
    /// value of 0.805 passes while 0.82 does not.
    /// </summary>
    private void TutorialSliderChanged()
    {
        if (tutorialSliderList.All(x => Mathf.Abs(x.ValueNorm - tacticsSliderCheckList[x]) < tutorialCheckError))
        {
            LowlightTutorialSliders();


            if(scrollArrow!=null)
            {
                scrollArrow.gameObject.SetActive(false);
            }

            if (OnTutorialCompleteAction != null)
                OnTutorialCompleteAction();

        }
    }

    /// <summary>
    /// The callback is kept for the next RefreshScreen. Removing the scroll thumb's BoxCollider
    /// stops the thumb from being dragged.
    /// </summary>
    public void TutorialPart(Action onTacticOpen)
    {
        OnTacticOpenAction = onTacticOpen;


        if (scrollView.verticalScrollBar != null)
        {
            if (scrollView.verticalScrollBar.thumb != null)
            {
                Destroy(scrollView.verticalScrollBar.thumb.GetComponent<BoxCollider>());
            }
        }
    }


    /// <summary>
    /// Enables the inner scroll view while keeping the parent one disabled. The arrow is created
    /// once, anchored at the first discipline's "ScrollArrowAnchor" child, so at least one
    /// discipline must exist.
    /// </summary>
    public void ActivateScrollPart(Action onScrolled)
    {
        OnScrolledAction = onScrolled;
        scrollView.enabled = true;
        if (scrollArrow == null)
        {
            scrollArrow =

           ScreenElementsHelper.GetWidgetArrow(Util.FindDeepChild(tacticsDisciplineList[0].transform, "ScrollArrowAnchor").GetComponent<UIWidget>(), 0, ArrowDirections.TOP, 1.0f);

        }

        scrollArrow.gameObject.SetActive(true);
        transform.parent.GetComponent<UIScrollView>().enabled = false;

        scrollView.GetComponent<UICenterOnChild>().onCenter += OnTutorialCentered;
    }

    /// <summary>
    /// Only a centered object that contains a TutorialHighlight ends the step. The handler
    /// unsubscribes itself before invoking the callback and then clears it.
    /// </summary>
    private void OnTutorialCentered(GameObject go)
    {
        if (go.transform.GetComponentInChildren<TutorialHighlight>() != null)
        {
            scrollView.GetComponent<UICenterOnChild>().onCenter -= OnTutorialCentered;
            OnScrolledAction();
            OnScrolledAction = null;
        }
    }

    /// <summary>
    /// Clears the tutorial callbacks, blocks every slider and destroys the scroll view component.
    /// </summary>
    public void DeleteTutorial()
    {
        OnTutorialCompleteAction = null;
        OnTacticOpenAction = null;

        tacticsSliderList.ForEach(p => { p.Block(); });

        Destroy(scrollView);

    }

    #endregion
}
