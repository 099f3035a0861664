/*
 * Drives one gym scene. On Start it passes its camera bounds to the camera manager and, outside
 * the tutorial, creates a gold-stash icon in the world UI. SpawnOnGym instantiates bought items
 * from the asset bundle, moves them onto the GymGrid through SetItemGrid and SetItemPosition, and
 * tracks them by bought ID in ItemsInGym; the per-item loops walk that list and resolve each ID
 * through GymManager. The grid methods share SetSortedIndexes, which turns an item's two edge
 * points into a cell rectangle that they validate, mark, clear or scan for a nearby path cell.
 * Each spawned item also gets fog values from this object's material and the cubemap whose lines
 * lie nearest to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Obravel.Logger;

public class GymType : MonoBehaviour
{
    public enum EditorGymPrefabQuality
    {
        High,
        Medium,
        Low
    }

    /// <summary>
    /// Loaded from Resources on first access through DefaultCubemap, then cached and shared by
    /// every GymType instance.
    /// </summary>
    private static CubeMap defaultCubemap;

    [SerializeField]
    public GameObject enviromentGO;

    [SerializeField]
    private GymCameraManager cameraManager;

    [SerializeField]
    private AudioContainerGym myAudioContainer;

    /// <summary>
    /// ResetCamera passes these five values to the camera manager unchanged.
    /// </summary>
    [Header("Camera settings")]
    [SerializeField]
    private Vector2 cameraCenterOffset = new Vector2(0, 0);

    [SerializeField]
    private Vector2 panAreaSize = new Vector2(8, 8);

    [SerializeField]
    private float farZoomValue = 40f;

    [SerializeField]
    private float nearZoomValue = 40f;

    [SerializeField]
    private float defaultZoomMultiplier = 0.5f;

    [Header("Grid settings")]
    public GameObject itemsParent;
    public int width;
    public int height;
    private GymGrid gymGrid;
    private const int CELLS_COUNT = 20;

    public GymPrefabType GymSceneType = GymPrefabType.NotDefined;

    public Transform goldStashLocation;

    public List<CubeMap> CubeMaps;

    /// <summary>
    /// Bought IDs of the items spawned into this gym. SpawnOnGym adds each ID only once, and
    /// RemoveFromGym takes it out again.
    /// </summary>
    public List<long> ItemsInGym = new List<long>();

    public GymMembersManager GymMembersManager;

    [SerializeField]
    private GameObject lightShaftObject;

    private MainScreen mainScreen;

    #region Debug

    private Vector3 debugClosestLinePosition;
    private Vector3 debugPosition;

    #endregion

    public static CubeMap DefaultCubemap
    {
        get
        {
            if (defaultCubemap == null)
                defaultCubemap = Resources.Load<CubeMap>("Items/Stuff/defaultCubemap");

            return defaultCubemap;
        }
    }

    /// <summary>
    /// Searches the scene when no manager is assigned, then keeps the instance it found.
    /// </summary>
    public GymCameraManager CameraManager
    {
        get
        {
            if (cameraManager == null)
            {
                cameraManager = FindObjectOfType<GymCameraManager>();
            }

            return cameraManager;
        }
    }

    /// <summary>
    /// Read from this same GameObject on first use and cached.
    /// </summary>
    public GymGrid GymGrid
    {
        get
        {
            if (gymGrid == null)
                gymGrid = GetComponent<GymGrid>();

            return gymGrid;
        }
    }

    #region Items


    /// <summary>
    /// Returns the IDs of gym items whose allowed training types share at least one value with the
    /// given ones. Each short is cast to byte before the comparison, so values outside 0..255 wrap
    /// (256 becomes 0). IDs that no longer resolve to a bought item are skipped, and an empty input
    /// yields an empty list.
    /// </summary>
    public List<short> GetItemIds(IEnumerable<short> trainingTypes)
    {
        var arbitraryTrainingTypes = trainingTypes.Select(t => (byte) t);
        var result = new List<short>();
        foreach (var itemId in ItemsInGym)
        {
            var gymBoughtItem = Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemId);
            if (gymBoughtItem == null)
                continue;
            var typeIntersection = gymBoughtItem.AllowedTrainingTypes.Intersect(arbitraryTrainingTypes);
            if (typeIntersection.Any())
            {
                result.Add(gymBoughtItem.ID);
            }
        }
        return result;
    }

    #endregion

    #region Enable/Disable

    public void Show()
    {
        this.gameObject.SetActive(true);
        if (enviromentGO != null)
            enviromentGO.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        if (enviromentGO != null)
            enviromentGO.SetActive(false);
    }

    public void HideLightShafts()
    {
        if (lightShaftObject != null)
        {
            lightShaftObject.SetActive(false);
        }
    }

    #endregion

    public CollectGoldIcon GoldStash { get; private set; }

    /// <summary>
    /// Gets the members manager from this object and applies the camera bounds before the tutorial
    /// check. Camera setup therefore happens in every case, while the gold stash is created only
    /// outside the tutorial.
    /// </summary>
    public void Start()
    {
        //Use for gym members update
        GymMembersManager = GetComponent<GymMembersManager>();
        ResetCamera();

        if (Singleton<TutorialManager>.Instance.isTutorial)
            return;

        // The stash is parented under the world UI root, not under this gym, so OnDestroy has to
        // destroy it explicitly.
        if (GoldStash == null)
        {
            GoldStash = NGUITools.AddChild(Singleton<GymDesignManager>.Instance.worldUIroot.gameObject, (Resources.Load("GUI/CollectGoldStash_Prefab") as GameObject)).GetComponent<CollectGoldIcon>();
        }

        GoldStash.InitGoldStash();

        // Without a location marker, the stash keeps the position it got from AddChild and
        // InitGoldStash.
        if (goldStashLocation != null)
            GoldStash.transform.position = goldStashLocation.position;
    }

    public void ResetCamera()
    {
        CameraManager.ReceiveGymCoords(cameraCenterOffset, panAreaSize, farZoomValue, nearZoomValue, defaultZoomMultiplier);
    }

    public void OpenMainScreen()
    {
        mainScreen = (MainScreen)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Main, true, false, true, false);
    }

    private void OnDestroy()
    {
        if (GoldStash != null)
        {
            Destroy(GoldStash.gameObject);
        }
    }

    /// <summary>
    /// Applies the shadow mode to every tracked item that still resolves to a scene object.
    /// </summary>
    public void UpdateItemsShadowSystem(bool useDynamic)
    {
        foreach (var itemId in ItemsInGym)
        {
            var item = Singleton<GymManager>.Instance.Gym.GetGymSceneItem(itemId);
            if (item != null)
            {
                item.SetShadowSystem(useDynamic);
            }
        }
    }

    #region Position

    /// <summary>
    /// Re-checks an item at its current local position. Returns false when the item or its scene
    /// object is missing.
    /// </summary>
    public bool SetItemPosition(GymBoughtItem gymBoughtItem, bool placeOnGrid)
    {
        if (gymBoughtItem == null || gymBoughtItem.GymSceneItem == null)
            return false;

        return SetItemPosition(gymBoughtItem, gymBoughtItem.GymSceneItem.transform.localPosition, placeOnGrid);
    }

    /// <summary>
    /// Converts a grid cell to a local position and places the item there. Returns false without
    /// moving anything when positionX is null; when positionX is set, positionY must be set too,
    /// because its Value is read. The bought item's stored rotation is applied before the item is
    /// moved.
    /// </summary>
    public bool SetItemGrid(GymBoughtItem gymBoughtItem, byte? positionX, byte? positionY, byte? rotation, bool placeOnGrid)
    {
        if (positionX != null)
        {
            if (gymBoughtItem.Rotation != null)
            {
                gymBoughtItem.GymSceneItem.SetItemRotation((byte)gymBoughtItem.Rotation);
            }

            // Subtracts the item's first edge point so that this point lands on the cell. For
            // example, cell position (4, 6) with EdgePoints[0] at (1, 1) gives local position (3,
            // 0, 5).
            var gridPosition = GymGrid.GetGridCellPosition(new GridVector(positionX.Value, positionY.Value));
            return SetItemPosition(gymBoughtItem, new Vector3(gridPosition.x - gymBoughtItem.GymSceneItem.EdgePoints[0].x, 0f, gridPosition.y - gymBoughtItem.GymSceneItem.EdgePoints[0].y), placeOnGrid);
        }
        return false;
    }

    /// <summary>
    /// Moves the item under itemsParent to the given local position, then checks its footprint.
    /// Cells are written only when the spot is valid and placeOnGrid is set. On an invalid spot the
    /// item stays moved, the grid is untouched, and false is returned.
    /// </summary>
    public bool SetItemPosition(GymBoughtItem gymBoughtItem, Vector3 position, bool placeOnGrid)
    {
        gymBoughtItem.GymSceneItem.transform.parent = itemsParent.transform;
        gymBoughtItem.GymSceneItem.transform.localPosition = position;

        var isValid = IsValidPosition(gymBoughtItem.GymSceneItem);
        if (isValid)
        {
            if (placeOnGrid)
            {
                PlaceOnGymGrid(gymBoughtItem.GymSceneItem);
            }
        }

        return isValid;
    }

    #endregion

    #region Spawn/Remove

    /// <summary>
    /// Instantiates the bundle model for a bought item, places it, registers its ID and initializes
    /// the scene component. ModelName must parse as a byte ID; if parsing fails or the bundle lacks
    /// that ID, the error is logged and model 0 is used.
    /// </summary>
    public GymItem SpawnOnGym(GymBoughtItem boughtItem, bool placeOnGrid, bool showItemUI, bool putOutsideGrid = false, bool placed = true)
    {
        byte itemId = 0;
        if (!byte.TryParse(boughtItem.ModelName, out itemId))
        {
            Log.e("[GymType] Can't get id from model name - " + boughtItem.ModelName);
            itemId = 0;
        }
        if (!MMABundleLoader.ContainsItem(itemId))
        {
            Log.w("[GymType] Can't spawn item - " + boughtItem.ModelName);
            itemId = 0;
        }
        var modelName = MMABundleLoader.GetItem(itemId);
        var go = (GameObject)Instantiate(modelName);
        boughtItem.GymSceneItem = go.GetOrAddComponent<GymItem>();
        // Items kept off the grid get position 255 on both axes and a far-off local position of
        // (1000, 1000, 1000).
        if (putOutsideGrid)
        {
            boughtItem.PositionX = boughtItem.PositionY = byte.MaxValue;
            boughtItem.GymSceneItem.transform.localPosition = new Vector3(1000, 1000, 1000);
        }
        SetItemGrid(boughtItem, boughtItem.PositionX, boughtItem.PositionY, boughtItem.Rotation, placeOnGrid);
        // The contains check keeps ItemsInGym free of duplicates when an item is spawned again.
        if (!ItemsInGym.Contains(boughtItem.BoughtID))
            ItemsInGym.Add(boughtItem.BoughtID);
        boughtItem.GymSceneItem.Init(boughtItem.BoughtID, placed, showItemUI);
        boughtItem.GymSceneItem.PlaceMe(placed);
        boughtItem.GymSceneItem.SetShadowSystem(Singleton<GameManager>.Instance.UseDynamicShadowsOnGym());

        // Runs last, so the cubemap is chosen from the item's final world position.
        SetCubemapProperties(boughtItem);

        return boughtItem.GymSceneItem;
    }

    /// <summary>
    /// Reads the fog parameters from the material on this object's own renderer. It then applies
    /// them, together with the cubemap GetCubemap picks for the item's world position, to every
    /// MeshRenderer and SkinnedMeshRenderer under the item's modelParent.
    /// </summary>
    public void SetCubemapProperties(GymBoughtItem boughtItem)
    {
        var renderer = this.transform.GetComponent<Renderer>();
        var backgroundMaterial = renderer.sharedMaterial;

        var fogHeight = backgroundMaterial.GetFloat("_FogHeight");
        var fogMask = backgroundMaterial.GetVector("_FogMask");
        var fogEnd = backgroundMaterial.GetFloat("_FogEnd");
        var fogCloudTex = backgroundMaterial.GetTexture("_FogCloudTex");
        var fogColor = backgroundMaterial.GetColor("_FogColor"); ;

        var cubemapPosition = boughtItem.GymSceneItem.transform.position;
        var closestCubemap = GetCubemap(cubemapPosition);

        CubeMap cubeMap = null;

        if (closestCubemap != null)
            cubeMap = closestCubemap;

        var meshRenderers = boughtItem.GymSceneItem.modelParent.GetComponentsInChildren<MeshRenderer>();
        foreach (var meshRenderer in meshRenderers)
        {
            MaterialHelper.SetMaterialBPCML(meshRenderer, cubeMap.Cubemap, cubemapPosition, fogHeight, fogMask, fogEnd, fogCloudTex, fogColor);
        }

        var skinnedMeshrenderers = boughtItem.GymSceneItem.modelParent.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (var skinnedMeshrenderer in skinnedMeshrenderers)
        {
            MaterialHelper.SetMaterialBPCML(skinnedMeshrenderer, cubeMap.Cubemap, cubemapPosition, fogHeight, fogMask, fogEnd, fogCloudTex, fogColor);
        }
    }

    /// <summary>
    /// Tears down an item by bought ID. It clears the item's grid cells only when removeFromGrid is
    /// set and the item has landed, destroys the collector immediately and the item's GameObject at
    /// the end of the frame, then drops the ID from ItemsInGym and clears the bought item's scene
    /// link and grid position. Each step is guarded separately, so the bought-item cleanup still
    /// runs when there is no scene object.
    /// </summary>
    public void RemoveFromGym(long itemID, bool removeFromGrid = true)
    {
        var sceneItem = Singleton<GymManager>.Instance.Gym.GetGymSceneItem(itemID);
        if (removeFromGrid && sceneItem != null && sceneItem.isLanded)
        {
            RemoveFromGymGrid(sceneItem);
        }

        if ((sceneItem != null) && (sceneItem.myCollector != null))
        {
            DestroyImmediate(sceneItem.myCollector.gameObject);
        }

        if (sceneItem != null)
        {
            Destroy(sceneItem.gameObject);
        }
        var boughtItem = Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemID);
        if (boughtItem != null)
        {
            ItemsInGym.Remove(boughtItem.BoughtID);
            boughtItem.GymSceneItem = null;
            boughtItem.PositionX = boughtItem.PositionY = null;
        }
    }

    #endregion

    #region Grid

    /// <summary>
    /// Writes the item's grid values into the covered cell rectangle, indexing ItemGrid relative to
    /// the rectangle's lower corner. One is added to each value, so an item-grid entry of 0 is
    /// stored as 1, and IsValidPosition treats any nonzero cell as taken. Nothing is written if a
    /// corner index is negative.
    /// </summary>
    public void PlaceOnGymGrid(GymItem gymItem)
    {
        var firstPoint = GymGrid.GetGridCellsVector(gymItem.EdgePoints[0]);
        var secondPoint = GymGrid.GetGridCellsVector(gymItem.EdgePoints[1]);

        if (SetSortedIndexes(firstPoint, secondPoint))
        {
            for (var i = firstPoint.x; i <= secondPoint.x; i++)
            {
                for (var j = firstPoint.y; j <= secondPoint.y; j++)
                {
                    GymGrid.SetCellValue(i, j, gymItem.ItemGrid[i - firstPoint.x][j - firstPoint.y] + 1);
                }
            }
        }
    }

    /// <summary>
    /// Reports whether any cell in the footprint, or in the one-cell ring around it, has PathGrid
    /// value 1. Cells outside 0..width-1 and 0..height-1 are skipped: a footprint spanning x 0..1
    /// scans x -1..2 but reads only x 0..2.
    /// </summary>
    public bool CheckItemGridPathable(GymItem gymItem)
    {
        var firstPoint = GymGrid.GetGridCellsVector(gymItem.EdgePoints[0]);
        var secondPoint = GymGrid.GetGridCellsVector(gymItem.EdgePoints[1]);

        if (SetSortedIndexes(firstPoint, secondPoint))
        {
            for (var i = firstPoint.x - 1; i <= secondPoint.x + 1; i++)
            {
                if (i < 0 || i >= width) continue;
                for (var j = firstPoint.y - 1; j <= secondPoint.y + 1; j++)
                {
                    if (j < 0 || j >= height) continue;
                    if (GymGrid.PathGrid[i][j] == 1)
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Resets every cell in the item's rectangle, whatever value it holds. Skipped when a corner
    /// index is negative.
    /// </summary>
    public void RemoveFromGymGrid(GymItem gymItem)
    {
        var firstPoint = GymGrid.GetGridCellsVector(gymItem.EdgePoints[0]);
        var secondPoint = GymGrid.GetGridCellsVector(gymItem.EdgePoints[1]);

        if (SetSortedIndexes(firstPoint, secondPoint))
        {
            for (var i = firstPoint.x; i <= secondPoint.x; i++)
            {
                for (var j = firstPoint.y; j <= secondPoint.y; j++)
                {
                    GymGrid.ResetCellValue(i, j);
                }
            }
        }
    }

    /// <summary>
    /// Orders the two corners on each axis and writes the results back into the argument fields;
    /// for example, (5, 2) and (3, 4) become (3, 2) and (5, 4). Returns false when any index is
    /// negative, which the callers treat as an invalid spot or nothing to do.
    /// </summary>
    private bool SetSortedIndexes(GridVector firstPoint, GridVector secondPoint)
    {
        int firstXIndex = firstPoint.x;
        int secondXIndex = secondPoint.x;
        int firstYIndex = firstPoint.y;
        int secondYIndex = secondPoint.y;

        if (firstXIndex > secondXIndex)
        {
            firstXIndex = secondPoint.x;
            secondXIndex = firstPoint.x;
        }
        if (firstYIndex > secondYIndex)
        {
            firstYIndex = secondPoint.y;
            secondYIndex = firstPoint.y;
        }

        firstPoint.x = firstXIndex;
        firstPoint.y = firstYIndex;
        secondPoint.x = secondXIndex;
        secondPoint.y = secondYIndex;

        if ((firstXIndex < 0) || (secondXIndex < 0) ||
            (firstYIndex < 0) || (secondYIndex < 0))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A spot is valid only when no corner index is negative and every cell in the footprint reads
    /// 0.
    /// </summary>
    public bool IsValidPosition(GymItem gymItem)
    {
        var firstPoint = GymGrid.GetGridCellsVector(gymItem.EdgePoints[0]);
        var secondPoint = GymGrid.GetGridCellsVector(gymItem.EdgePoints[1]);

        if (!SetSortedIndexes(firstPoint, secondPoint))
            return false;

        for (var i = firstPoint.x; i <= secondPoint.x; i++)
        {
            for (var j = firstPoint.y; j <= secondPoint.y; j++)
            {
                if (GymGrid[i][j] != 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    #endregion

    #region Design

    /// <summary>
    /// Enters design mode: shows each item's selection grid, refreshes the path flags and stops
    /// member spawning.
    /// </summary>
    public void StartDesign()
    {
        foreach (var itemId in ItemsInGym)
        {
            var item = Singleton<GymManager>.Instance.Gym.GetGymSceneItem(itemId);
            if (item != null)
            {
                item.ShowSelectedGrid();
            }
        }

        CheckItemsPathable();
        if (GymMembersManager != null)
            GymMembersManager.StopSpawningMembers(true);
    }

    /// <summary>
    /// Leaves design mode. Only items whose scene object has a collector get the collector moved
    /// back, the cubemap reapplied for a possibly new position, and the selection grid hidden.
    /// Member spawning restarts unless the tutorial is running.
    /// </summary>
    public void StopDesign()
    {
        foreach (var itemId in ItemsInGym)
        {
            var boughtItem = Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemId);
            if (boughtItem != null && boughtItem.GymSceneItem != null && boughtItem.GymSceneItem.myCollector != null)
            {
                boughtItem.GymSceneItem.myCollector.MoveToMyItem();
                SetCubemapProperties(boughtItem);
                boughtItem.GymSceneItem.HideSelecedGrid();
            }
        }
        if (!Singleton<TutorialManager>.Instance.isTutorial && GymMembersManager != null)
            GymMembersManager.StartSpawningMembers();
    }

    /// <summary>
    /// Flags each resolved item with whether CheckItemGridPathable finds a path cell touching its
    /// footprint.
    /// </summary>
    public void CheckItemsPathable()
    {
        foreach (var itemId in ItemsInGym)
        {
            var gymItem = Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemId);

            if (gymItem != null)
            {
                var itemHasWay = CheckItemGridPathable(gymItem.GymSceneItem);

                gymItem.GymSceneItem.SetHasWay(itemHasWay);
            }
        }
    }

    /// <summary>
    /// Shows or hides the UI of each tracked item that still has a scene object.
    /// </summary>
    public void ToggleCollectIcons(bool _active)
    {
        foreach (var itemId in ItemsInGym)
        {
            var gymSceneItem = Singleton<GymManager>.Instance.Gym.GetGymSceneItem(itemId);
            if (gymSceneItem != null)
                gymSceneItem.EnableUI(_active);
        }
    }

    /// <summary>
    /// Sets touchability on collectors; items without a scene object or collector are skipped.
    /// </summary>
    public void SetTouchableCollectIcons(bool _touchable)
    {
        foreach (var itemId in ItemsInGym)
        {
            var gymSceneItem = Singleton<GymManager>.Instance.Gym.GetGymSceneItem(itemId);
            if (gymSceneItem == null) continue;
            if (gymSceneItem.myCollector != null)
                gymSceneItem.myCollector.Touchable = _touchable;
        }
    }
    #endregion

    #region Cubemap

    /// <summary>
    /// Selects the cubemap closest cubemap to the given position
    /// </summary>
    /// <param name="checkPosition"></param>
    /// <returns>A Gym cubemap, or null if no line was found</returns>
    public CubeMap GetCubemap(Vector3 checkPosition)
    {
        // With no cubemaps, the shared default is used; a single cubemap is returned without any
        // distance test.
        if (CubeMaps == null || CubeMaps.Count == 0)
        {
            return DefaultCubemap;
        }
        else if (CubeMaps.Count == 1)
        {
            return CubeMaps[0];
        }
        else
        {
            // With several cubemaps, the one that owns the nearest line segment wins; the strict
            // comparison keeps the first cubemap found when distances tie.
            CubeMap closestCubeMap = null;
            float minDistance = float.MaxValue;

            // Start looping the object lines
            for (int i = 0; i < CubeMaps.Count; i++)
            {
                int objectLinesMax = CubeMaps[i].lines.Count;
                for (int j = 0; j < objectLinesMax; j++)
                {
                    var closestPoint = ClosestPointToLine(CubeMaps[i].lines[j].start, CubeMaps[i].lines[j].end, checkPosition);
                    var distanceToLine = Vector3.Distance(checkPosition, closestPoint);
                    if (distanceToLine < minDistance)
                    {
                        minDistance = distanceToLine;
                        closestCubeMap = CubeMaps[i];
                    }
                }
            }
            return closestCubeMap;
        }
    }

    /// <summary>
    /// Projects the point onto the segment with t = (AP·AB)/|AB|² and clamps t to 0..1. For start
    /// (0,0,0), end (4,0,0) and point (1,3,0), t = 4/16 = 0.25, giving (1,0,0); the point (-2,1,0)
    /// gives t = -0.5 and returns start. A zero-length segment returns start, which avoids dividing
    /// by zero.
    /// </summary>
    private Vector3 ClosestPointToLine(Vector3 start, Vector3 end, Vector3 inPosition)
    {
        //https://stackoverflow.com/questions/51905268/how-to-find-closest-point-on-line
        if (start == end)
            return start;

        var AP = inPosition - start;
        var AB = end - start;
        var magnitude = Mathf.Pow(Vector3.Distance(start, end), 2);
        var dotProduct = Vector3.Dot(AP, AB);
        var distance = dotProduct / magnitude;
        if (distance < 0)
            return start;
        else if (distance > 1)
            return end;
        else
            return start + AB * distance;
    }

    #endregion

    /// <summary>
    /// Uses the assigned container, or searches the scene once and caches the result.
    /// </summary>
    public AudioContainerGym GetAudioContainer()
    {
        if (myAudioContainer == null)
            myAudioContainer = FindObjectOfType<AudioContainerGym>();

        return myAudioContainer;
    }
}
