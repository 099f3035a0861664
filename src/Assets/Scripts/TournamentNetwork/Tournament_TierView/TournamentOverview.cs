/*
 * Draws a tournament bracket in a horizontal scroll view. Init builds a fixed tree of 15
 * Tournament_ModuleData nodes: eight leaves, four and two inner nodes, and one root. It spawns the
 * root display under the scroll view and passes WasBorn as a callback. Each module handed to
 * WasBorn subscribes to ScrollListeners and gets DeselectAll as its deselect action. While the
 * primary mouse button is held, Update calls ScrollChanged. ScrollChanged broadcasts the
 * horizontal scrollbar value to every listener and updates the root's iteration.
 */
using Common.Operations.DataTransferObjects.Tournament;
using UnityEngine;

public class TournamentOverview : MonoBehaviour
{
    [SerializeField]
    private GameObject midModulePrefab;

    [SerializeField]
    private UIGrid tierGrid;

    [SerializeField]
    private UIScrollView scrollView;

    public delegate void TournamentScrollEventHandler(float scroll);

    /// <summary>
    /// Empty until WasBorn subscribes modules, hence the null check before raising it.
    /// </summary>
    public event TournamentScrollEventHandler ScrollListeners;

    private Tournament_ModuleDisplay motherModule;

    private void Start()
    {
        // Start builds the bracket with a tier amount of 2.
        Init(2);
    }

    public void Init(float tierAmount)
    {
        Tournament_ModuleData Module2_1 = new Tournament_ModuleData(null, null, null);
        Tournament_ModuleData Module2_2 = new Tournament_ModuleData(null, null, null);
        Tournament_ModuleData Module2_3 = new Tournament_ModuleData(null, null, null);
        Tournament_ModuleData Module2_4 = new Tournament_ModuleData(null, null, null);

        Tournament_ModuleData Module3_1 = new Tournament_ModuleData(null, null, null);
        Tournament_ModuleData Module3_2 = new Tournament_ModuleData(null, null, null);
        Tournament_ModuleData Module3_3 = new Tournament_ModuleData(null, null, null);
        Tournament_ModuleData Module3_4 = new Tournament_ModuleData(null, null, null);

        // Each parent takes its higher-numbered child first, for example Module4_1 gets Module3_2
        // then Module3_1.
        Tournament_ModuleData Module4_1 = new Tournament_ModuleData(null, Module3_2, Module3_1);
        Tournament_ModuleData Module4_2 = new Tournament_ModuleData(null, Module3_4, Module3_3);
        Tournament_ModuleData Module4_3 = new Tournament_ModuleData(null, Module2_2, Module2_1);
        Tournament_ModuleData Module4_4 = new Tournament_ModuleData(null, Module2_4, Module2_3);

        Tournament_ModuleData Module5_1 = new Tournament_ModuleData(null, Module4_2, Module4_1);
        Tournament_ModuleData Module5_2 = new Tournament_ModuleData(null, Module4_4, Module4_3);

        Tournament_ModuleData Module6 = new Tournament_ModuleData(null, Module5_2, Module5_1);

        motherModule = NGUITools.AddChild(scrollView.gameObject, midModulePrefab).GetComponent<Tournament_ModuleDisplay>();
        motherModule.Init(Module6, tierAmount, WasBorn, null);
        // The grid cell width is taken from the root display before the grid is repositioned.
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
        if (ScrollListeners != null) {
            ScrollListeners(this.scrollView.horizontalScrollBar.value);
        }
        // The root's iteration is recomputed on every call, even when no module is listening.
        motherModule.SetIteration(Mathfx.Sinerp(4, .125f, scrollView.horizontalScrollBar.value));
    }

    private void DeselectAll()
    {
        // Clears highlighting through the root, whichever module asked for it.
        motherModule.HighlightTrail(0);
    }

    void Update()
    {
        // Runs every frame the button is held, not only when the scroll value changes.
        if (Input.GetMouseButton(0))
            ScrollChanged();
    }
}
