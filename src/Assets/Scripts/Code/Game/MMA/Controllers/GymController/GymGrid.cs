using UnityEngine;

public class GymGrid : GridCells
{
    public int[][] PathGrid { get; private set; }

    protected override void Awake()
    {
        if (GridCellsContainer == null || GridCellsContainer.Length == 0)
        {
            GymType gym = GetComponent<GymType>();
            if (gym.width == 0 || gym.height == 0)
            {
                // A gym prefab without its grid data: a square floor of the gym type's space limit.
                gym.width = gym.height = Mathf.CeilToInt(Mathf.Sqrt(Singleton<GymManager>.Instance.Gym.CurrentGymTypeGRSI.SpaceLimit));
            }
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
