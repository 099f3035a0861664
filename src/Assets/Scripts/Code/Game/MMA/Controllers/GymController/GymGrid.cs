using UnityEngine;

public class GymGrid : GridCells
{
    public int[][] PathGrid { get; private set; }

    protected override void Awake()
    {
        if (GridCellsContainer == null || GridCellsContainer.Length == 0)
        {
            GymType gym = GetComponent<GymType>();
            GridSize = new GridVector(gym.width, gym.height);
            InitContainer();
        }
        base.Awake();
        UpdatePathGrid();
    }

    // Free cells (value 0) are walkable.
    public void UpdatePathGrid()
    {
        PathGrid = new int[GridSize.x][];
        for (int i = 0; i < GridSize.x; i++)
        {
            PathGrid[i] = new int[GridSize.y];
            for (int j = 0; j < GridSize.y; j++)
            {
                PathGrid[i][j] = this[i][j] == 0 ? 1 : 0;
            }
        }
    }
}
