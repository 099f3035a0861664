/*
 * Keeps a grid of integer cell types in two copies: a serialized design layout edited in the scene
 * view and a runtime working copy that callers can change and restore cell by cell. Cells map to
 * world positions around this object's position minus gridCenterPosition, one unit per cell, and
 * GetCellPosition and GetCellPoint convert between cell indices and world points. Cell types index
 * the color table, which drives the gizmo drawing, and cellsCount tracks how many design cells
 * hold type 0. Awake must build the working copy before the indexer, SetCellValue or
 * ResetCellValue are used.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;
using System;
using Obravel.Logger;
using Common;

public class GridCells : MonoBehaviour 
{
    /// <summary>
    /// Design layout, serialized but hidden in the inspector; GridCellsArray wraps each column
    /// because Unity does not serialize jagged arrays.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    protected GridCellsArray[] GridCellsContainer;
    /// <summary>
    /// Runtime copy built in Awake; edits go here and ResetCellValue restores from the design
    /// layout.
    /// </summary>
    protected GridCellsArray[] WorkingCellsContainer;
    Color[] cellColors;
    protected float GridPositionY;

    [SerializeField]
    protected bool ShowGrid = true;
    [SerializeField]
    protected bool putCenterOnCross;
    [HideInInspector]
    public int cellsCount;

    /// <summary>
    /// Last touched cell; (-1, -1) lies outside the grid, so nothing is highlighted or changed
    /// until it is set.
    /// </summary>
    protected GridVector _prevTouchVector = new GridVector(-1, -1);
    public Vector2 gridCenterPosition = new Vector2(0, 0);
    protected GridVector gridSize = new GridVector(1, 1);

    /// <summary>
    /// Calls the virtual InitColors on first use; if that leaves no table, a single default color
    /// is used.
    /// </summary>
    protected Color[] CellCollors
    {
        get 
        {
            if(cellColors == null)
            {
                InitColors();
                if(cellColors == null)
                {
                    cellColors = new Color[1];
                }
            }
            return cellColors; 
        }
    }

    protected virtual GridVector GridSize
    {
        get 
        {
            return gridSize; 
        }
        set 
        {
            gridSize = value; 
        }
    }

    /// <summary>
    /// Counting cells requires the design layout to exist already.
    /// </summary>
    public virtual void Init(float gridPositionY,Color[] CellColors)
    {
        this.GridPositionY = gridPositionY;
        this.cellColors = CellColors;
        UpdateCellsCount();
    }

    public virtual void InitColors()
    {
       
    }

    public GridCellsArray this[int i]
    {
        get
        {
            return WorkingCellsContainer[i];
        }
    }

    public void SetCellValue(int indX, int indY, int value)
    {
        WorkingCellsContainer[indX][indY] = value;
    }

    /// <summary>
    /// Restores one working cell to its value in the design layout.
    /// </summary>
    public void ResetCellValue(int indX, int indY)
    {
        WorkingCellsContainer[indX][indY] = GridCellsContainer[indX][indY];
    }

    /// <summary>
    /// Copies values into new arrays rather than copying the structs, since a copied GridCellsArray
    /// would share its int array with the design layout.
    /// </summary>
    protected void InitWorkingContainer()
    {
        WorkingCellsContainer = new GridCellsArray[GridSize.x];
        for (int i = 0; i < GridSize.x; i++)
        {
            WorkingCellsContainer[i] = new GridCellsArray(GridSize.y);
        }

        for (int i = 0; i < GridSize.x; i++)
        {
            for (int j = 0; j < GridSize.y; j++)
            {
                WorkingCellsContainer[i][j] = GridCellsContainer[i][j];
            }
        }
    }

    protected virtual void InitContainer()
    {
        GridCellsContainer = new GridCellsArray[GridSize.x];
        for (int i = 0; i < GridSize.x; i++)
        {
            GridCellsContainer[i] = new GridCellsArray(GridSize.y);
        }
    }

    protected virtual void OnDrawGizmos()
    {
        // In edit mode the design layout is recreated when missing or when its outer length or
        // first column no longer match GridSize; recreating clears every cell to type 0.
        if(GridCellsContainer == null || GridCellsContainer.Length != GridSize.x || GridCellsContainer[0].Length != GridSize.y)
        {
            if(!Application.isPlaying)
            {
                InitContainer();
            }
        }
        if (!ShowGrid)
        {
            return;
        }
        if(cellsCount == 0)
        {
            UpdateCellsCount();
        }
        
        // Play mode shows the working copy and edit mode the design layout.
        GridCellsArray[] workingContainer = GridCellsContainer;
        if(Application.isPlaying)
        {
            workingContainer = WorkingCellsContainer;
        }
        for (int i = 0; i < workingContainer.Length; i++)
        {
            for (int j = 0; j < workingContainer[i].Length; j++)
            {
                gizmoGridPos.x = i;
                gizmoGridPos.y = j;
                // Each cell is drawn twice: an opaque outline and a half-transparent fill in its
                // type's color.
                SetGizmoCellColor(workingContainer[i][j], 1);
                Gizmos.DrawWireCube(GetCellPosition(GridSize.x, GridSize.y, gizmoGridPos), new Vector3(1, 0.01f, 1));

                SetGizmoCellColor(workingContainer[i][j], 0.5f);
                Gizmos.DrawCube(GetCellPosition(GridSize.x, GridSize.y, gizmoGridPos), new Vector3(1, 0.01f, 1));
            }

        }

        Gizmos.color = new Color(1, 1, 1, 1);
        Vector2 gridCalibrated = GetCalibratedGridPos();
        Gizmos.DrawSphere(new Vector3(gridCalibrated.x, GridPositionY, GetCalibratedGridPos().y), 0.5f);
        if (!isOutOfGrid(_prevTouchVector))
        {
            Gizmos.color = Color.white;
            Gizmos.DrawWireCube(GetCellPosition(GridSize.x, GridSize.y, _prevTouchVector), new Vector3(1, 0.01f, 1));
        }
    }

    private Vector2 GetCalibratedGridPos()
    {
        return new Vector2(transform.position.x - gridCenterPosition.x, transform.position.z - gridCenterPosition.y);
    }

    private Vector2 GetCalibratedMousePosition(Vector3 mousePosition)
    {
        return new Vector2(mousePosition.x - GetCalibratedGridPos().x, mousePosition.z - GetCalibratedGridPos().y);
    }

    protected GridVector gizmoGridPos = new GridVector();
    /// <summary>
    /// Returns the world center of a cell. Example: width 4 and a zero calibrated origin put cell 0
    /// at x -1.5 and cell 3 at x 1.5. With putCenterOnCross and an odd width 3, the half-cell shift
    /// moves the centers from -1, 0, 1 to -0.5, 0.5, 1.5, so the grid center falls on a cell edge.
    /// </summary>
    protected Vector3 GetCellPosition(int gridWidth, int gridHeight, GridVector cellPos)
    {
        float calibtrationX = 0;
        float calibtrationY = 0;

        if (putCenterOnCross)
        {
            if (gridWidth % 2 != 0)
            {
                calibtrationX = 0.5f;
            }
            if (gridHeight % 2 != 0)
            {
                calibtrationY = 0.5f;
            }
        }
        return new Vector3(GetCalibratedGridPos().x + cellPos.x - gridWidth / 2.0f + calibtrationX + 0.5f,
                           GridPositionY,
                           GetCalibratedGridPos().y + cellPos.y - gridHeight / 2.0f + calibtrationY + 0.5f);
    }

    public GridVector GetGridCellsVector(Vector2 pointPosition)
    { 
        return GetCellPoint(GridSize.x, GridSize.y, new Vector3(pointPosition.x, 0.0f, pointPosition.y));
    }

    public Vector2 GetGridCellPosition(GridVector vectorPosition)
    {
        var pos = this.GetCellPosition(GridSize.x, GridSize.y, vectorPosition);
        return new Vector2(pos.x, pos.z);
    }

    /// <summary>
    /// Inverse of GetCellPosition: with width 4, a point at x -1.5 gives (int)0.5, which is 0. Any
    /// point outside the grid on either axis returns (-1, -1).
    /// </summary>
    GridVector GetCellPoint(int gridWidth, int gridHeight, Vector3 worldPosition)
    {
        float calibrationX = 0;
        float calibrationY = 0;

        if (putCenterOnCross)
        {
            if (gridWidth % 2 != 0)
            {
                calibrationX = 0.5f;
            }
            if (gridHeight % 2 != 0)
            {
                calibrationY = 0.5f;
            }
        }
        int x = (int)((worldPosition.x) - GetCalibratedGridPos().x + gridWidth / 2.0f - calibrationX);
        int y = (int)((worldPosition.z) - GetCalibratedGridPos().y + gridHeight / 2.0f - calibrationY);
        if (x >= gridWidth || y >= gridHeight || x < 0 || y < 0)
        {
            x = -1;
            y = -1;
        }
        return new GridVector(x, y);
    }

    void SetGizmoCellColor(int cellType, float alphaValue)
    {
        Gizmos.color = new Color(CellCollors[cellType].r, CellCollors[cellType].g, CellCollors[cellType].b,
                                 alphaValue);
    }

    protected bool isOutOfGrid(GridVector gridTouchVector)
    {
        if (gridTouchVector.x >= 0 && gridTouchVector.y >= 0)
        {
            if (gridTouchVector.x < GridSize.x)
            {
                if (gridTouchVector.y < GridSize.y)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Edits the design layout at the last touched cell: a type within the color table is set
    /// directly, a negative type steps the cell to the next type and wraps to 0 past the end, and
    /// any other value leaves the cell as it was. The zero count is refreshed in all three cases.
    /// </summary>
    public void ChangeGridCellType(int type = -1)
    {
        if (!isOutOfGrid(_prevTouchVector))
        {
            if (type >= 0 && type < CellCollors.Length)
            {
                GridCellsContainer[_prevTouchVector.x][_prevTouchVector.y] = type;
            }
            else
                if (type < 0)
                {
                    GridCellsContainer[_prevTouchVector.x][_prevTouchVector.y]++;
                    if (GridCellsContainer[_prevTouchVector.x][_prevTouchVector.y] >= CellCollors.Length)
                    {
                        GridCellsContainer[_prevTouchVector.x][_prevTouchVector.y] = 0;
                    }
                }
            UpdateCellsCount();
        }
    }

    /// <summary>
    /// Counts design cells equal to 0; the working copy is not counted.
    /// </summary>
    private void UpdateCellsCount()
    {
        cellsCount = 0;
        foreach (var gridCellsArray in GridCellsContainer)
        {
            foreach (var cell in gridCellsArray.GridCells)
            {
                if (cell == 0)
                {
                    cellsCount++;
                }
            }
        }
    }

    public virtual void OnSaveGrid()
    { 
        Debug.Log("Grid save");
    }
    /// <summary>
    /// Swaps both layouts and the gridSize field; both containers must already exist and be
    /// non-empty, since the helper reads their first column.
    /// </summary>
    public void Transpose()
    {
        GridCellsContainer = Transpose(GridCellsContainer);
        WorkingCellsContainer = Transpose(WorkingCellsContainer);
        var sizeHolder = gridSize.x;
        gridSize.x = gridSize.y;
        gridSize.y = sizeHolder;
    }

    /// <summary>
    /// Element [i][j] of the result is [j][i] of the input, so a 3 by 2 grid becomes 2 by 3.
    /// </summary>
    GridCellsArray[] Transpose(GridCellsArray[] transposeCells)
    {
        GridCellsArray[] newGrid = new GridCellsArray[transposeCells[0].Length];
        for (int i = 0; i < transposeCells[0].Length; i++)
        {
            newGrid[i] = new GridCellsArray(transposeCells.Length);
        }
        for (int i = 0; i < transposeCells[0].Length; i++)
        {
            for (int j = 0; j < transposeCells.Length; j++)
            {
                newGrid[i][j] = transposeCells[j][i];
            }
        }
        return newGrid;
    }

    protected virtual void Awake()
    {
        InitWorkingContainer();
    }
}

/// <summary>
/// Integer cell coordinate; (-1, -1) is the out-of-grid result of GetCellPoint.
/// </summary>
public struct GridVector
{
    public int x;
    public int y;
    public GridVector(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public static GridVector operator -(GridVector a, GridVector b)
    {
        return new GridVector(a.x - b.x, a.y - b.y);
    }

    public static bool operator ==(GridVector a, GridVector b)
    {
        return (a.x == b.x && a.y == b.y);
    }

    public static bool operator !=(GridVector a, GridVector b)
    {
        return (a.x != b.x || !(a.y == b.y));
    }

    /// <summary>
    /// A boxed object that is not a GridVector makes the cast throw; the exception is logged and
    /// the result is false.
    /// </summary>
    public override bool Equals(System.Object obj)
    {
        try
        {
            var vector = (GridVector)obj;
            return (this.x == vector.x && this.y == vector.y);
        }
        catch(Exception e)
        {
            Log.d(e.StackTrace);
            return false;
        }
    }

    /// <summary>
    /// XOR hashing gives (1, 2) and (2, 1) the same hash 3, which only costs collisions, since
    /// equality still checks both fields.
    /// </summary>
    public override int GetHashCode()
    {
        return x ^ y;
    }
}

/// <summary>
/// Serializable wrapper for one grid column; copying the struct copies the array reference, so
/// copies share cells.
/// </summary>
[Serializable]
public struct GridCellsArray
{
    public GridCellsArray(int count)
    {
        GridCells = new int[count];    
    }

    public int[] GridCells;

    public int this[int i]
    {
        get
        {
            return GridCells[i];
        }
        set
        {
            GridCells[i] = value;
        }
    }

    public int Length
    {
        get
        {
            return GridCells.Length;
        }
    }
}
