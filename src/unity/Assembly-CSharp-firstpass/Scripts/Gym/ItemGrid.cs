/*
 * When no cells are set, builds the grid from the GymItem's size before the base Awake runs.
 */
using UnityEngine;

public class ItemGrid : GridCells
{
    protected override void Awake()
    {
        if (GridCellsContainer == null || GridCellsContainer.Length == 0)
        {
            GymItem item = GetComponent<GymItem>();
            // Each side is at least 1, so a width of 0 gives a 1-wide grid.
            GridSize = new GridVector(Mathf.Max(1, item.Width), Mathf.Max(1, item.Height));
            InitContainer();
        }
        base.Awake();
    }
}
