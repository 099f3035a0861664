/*
 * Shows a tournament bracket tree on a horizontally scrolling screen. Init fetches the
 * tournament's brackets, collects one appearance per distinct fighter id and preloads their icons.
 * OnResoursesLoaded then passes the brackets to the tournament builder, which calls
 * GenerateModules to spawn the root module. Every module reported through WasBorn subscribes to
 * scroll updates. While the mouse is held, the scrollbar value is sent to those modules and to the
 * root's iteration.
 */
using Common.Helpers;
using Common.Operations.CustomOperations;
using Common.Operations.RequestAndResponse.Tournaments;

using Common.Operations.DataTransferObjects;
using Common.Operations.DataTransferObjects.Tournament;
using I2.Loc;
using System.Collections.Generic;

using UnityEngine;
using Obravel.Operations.CustomOperations;

public class TournamentTreeView : MMAScreen
{
    public delegate void TournamentScrollEventHandler(float scroll);

    public event TournamentScrollEventHandler ScrollListeners;

    [SerializeField]
    private GameObject midModulePrefab;

    [SerializeField]
    private UIGrid tierGrid;

    [SerializeField]
    private UIScrollView scrollView;

    private Tournament_ModuleDisplay motherModule;

    private TournamentDTO dto;

    private List<TournamentBracketDTO> brackets;

    private float maxLength;

    public void Init(TournamentDTO _dto)
    {
        customCrossButtonAction = LoadGymAndOpenMain;
        dto = _dto;
        // Start value of the iteration curve in ScrollChanged; with TotalStages 5 it is 2^3 = 8.
        maxLength = Mathf.Pow(2, dto.TotalStages - 2);

        brackets = new List<TournamentBracketDTO>();
        // Keyed by fighter id so a fighter who appears in several brackets is preloaded once,
        // using the first appearance seen.
        Dictionary<long, FighterAppearanceDTO> appearances = new Dictionary<long, FighterAppearanceDTO>();
        CustomNetwork.Operations.ListTournamentBracketsOp.SendRequest(
          (response) =>
          {
              foreach (TournamentBracketDTO bracket in response.GetTournamentBrackets())
              {
                  brackets.Add(bracket);
                  if (!appearances.ContainsKey(bracket.FirstFighterId.Value))
                  {
                      appearances.Add(bracket.FirstFighterId.Value, bracket.GetAppearanceDTO(true));
                  }
                  if (!appearances.ContainsKey(bracket.SecondFighterId.Value))
                  {
                      appearances.Add(bracket.SecondFighterId.Value, bracket.GetAppearanceDTO(false));
                  }
              }
              Singleton<IconManager>.Instance.PreloadFightersFromAppearanceDTOs(appearances, this, false);
          },
          new ListTournamentBracketsRequest(null, dto.TournamentId),
          (errorCode) => { OperationErrorHandler.SimpleMessageShowPopup(errorCode); });
    }

    public override void OnResoursesLoaded()
    {
        base.OnResoursesLoaded();
        // Uses the brackets list filled in Init's response callback; the builder later calls
        // GenerateModules with the root module data.
        Singleton<TournamentBuilder>.Instance.Init(brackets, dto.TotalStages, GenerateModules);
    }

    private void GenerateModules(Tournament_ModuleData motherData)
    {
        motherModule = NGUITools.AddChild(scrollView.gameObject, midModulePrefab).GetComponent<Tournament_ModuleDisplay>();
        // WasBorn is passed in so each module created under the root can be wired to scroll and
        // deselect events.
        motherModule.Init(motherData, dto.TotalStages + 1, WasBorn, null);
        // Grid cells take the root module's width before the grid is laid out again.
        tierGrid.cellWidth = motherModule.GetWidth();
        tierGrid.Reposition();
    }

    private void WasBorn(Tournament_ModuleDisplay module)
    {
        ScrollListeners += module.ListenToScroll;
        module.SetDeselectAction(DeselectAll);
    }

    public void ScrollChanged()
    {
        if (ScrollListeners != null)
        {
            ScrollListeners(this.scrollView.horizontalScrollBar.value);
        }
        // Sinerp moves from maxLength at scroll 0 to 0.125 at scroll 1, e.g. from 8 down to 0.125.
        motherModule.SetIteration(Mathfx.Sinerp(maxLength, .125f, scrollView.horizontalScrollBar.value));
    }

    private void DeselectAll()
    {
        motherModule.HighlightTrail(0);
    }

    void Update()
    {
        // motherModule stays null until GenerateModules runs, so no scroll updates go out before
        // the tree exists.
        if (Input.GetMouseButton(0) && motherModule != null)
            ScrollChanged();
    }

    void LoadGymAndOpenMain()
    {
        Singleton<LoadingManager>.Instance.LoadGymScene(Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType, () =>
        {
            Singleton<GymDesignManager>.Instance.SpawnAllGymItems();
            Singleton<ScreensManager>.Instance.OpenMainScreen();
        });
    }
}
