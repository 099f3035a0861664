/*
 * Runs the gym layout editor: StartDesign snapshots every bought item's position and shows the
 * grid, touch input drags items onto snapped grid cells, and StopDesign hides the grid again.
 * Saving compares each scene item's grid cell, rotation and entrance state with its stored values.
 * It then sends place and unput requests through GymManager and counts both replies before
 * reporting success once, or reports the first failure. RestoreItemsPositions instead respawns
 * items from the snapshot. The active GymType is found lazily in the active scene and drives the
 * grid overlay, camera and light, and each spawn or restore ends with a path grid refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Obravel.Logger;
using System;
using System.Linq;
using Common.Operations.DataTransferObjects;

public class GymDesignManager : Singleton<GymDesignManager>
{
    /// <summary>
    /// True between StartDesign and StopDesign.
    /// </summary>
    public bool DesignPhaseActive
    { get; set; }

    /// <summary>
    /// Grid overlay; enabled only while designing, and scaled and tiled to maxWidth by maxHeight in
    /// SetGrid.
    /// </summary>
    [SerializeField]
    private MeshRenderer gridBackgrounsRenderer;

    public UIRoot worldUIroot;

    /// <summary>
    /// Grid size in cells; SetGrid uses both values for the overlay scale and its texture tiling.
    /// </summary>
    public int maxWidth;
    public int maxHeight;

    private GymType currentGym;
    /// <summary>
    /// Resolves lazily from CurrentGym, which may itself search the scene on first use.
    /// </summary>
    public GymCameraManager CameraManager 
    {
        get 
        {
            if (cameraManager == null)
            {
                cameraManager = CurrentGym.CameraManager;
            }
            return cameraManager; 
        }
    }
    private GymCameraManager cameraManager;
    public int GymLayerMask
    {
        // Only bit 18 is set (262144), so raycasts using this mask hit only colliders on layer 18.
        get { return (1 << 18); }
    }

    /// <summary>
    /// Assigning a gym rebuilds the grid overlay, caches its camera manager and applies its light's
    /// shadow type, so the value must not be null.
    /// </summary>
    public GymType CurrentGym
    {
        set
        {
            currentGym = value;
            SetGrid();
            cameraManager = currentGym.CameraManager;
            Singleton<GameManager>.Instance.SetLightShadowType(cameraManager.GymLight);

        }
        get
        {
            if (currentGym == null)
            {
                // On first read, only root objects of the active scene are searched; the first
                // with a GymType gets the same setup as the setter, and if none exists null is
                // returned and the search repeats on the next read.
                List<GameObject> goList = new List<GameObject>();
                UnityEngine.SceneManagement.Scene currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

                currentScene.GetRootGameObjects(goList);

                GameObject gymTypeGo = goList.Find(o => o.GetComponent<GymType>() != null);

                if (gymTypeGo != null)
                {
                    this.currentGym = gymTypeGo.GetComponent<GymType>();
                    SetGrid();
                    cameraManager = currentGym.CameraManager;
                    Singleton<GameManager>.Instance.SetLightShadowType(cameraManager.GymLight);
                }
            }
            return currentGym;
        }
    }

    public CollectGoldIcon GoldStash
    {
        get
        {
            if (CurrentGym != null)
            {
                return CurrentGym.GoldStash;
            }

            return null;
        }
    }

    private void SetGrid()
    {
        // Worked example: maxWidth 20 and maxHeight 30 give a scale of (2, 0.1, 3), and the
        // texture below tiles 20 by 30 times.
        gridBackgrounsRenderer.transform.localScale = new Vector3(maxWidth, 1f, maxHeight) * 0.1f;
        if (currentGym != null)
        {
            // The grid center's x is negated and its y maps to z, the same mapping
            // SetItemPositionByTouch uses when snapping; the overlay sits at height 0.6.
            gridBackgrounsRenderer.transform.localPosition = new Vector3(-currentGym.GymGrid.gridCenterPosition.x, 0.6f, currentGym.GymGrid.gridCenterPosition.y);
        }

        gridBackgrounsRenderer.GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(maxWidth, maxHeight));
        // Child renderers get the same tiling so every layer of the overlay lines up.
        foreach (Transform gridTransform in gridBackgrounsRenderer.transform)
        {
            gridTransform.GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(maxWidth, maxHeight));
        }

    }

    public void StartDesign()
    {
        DesignPhaseActive = true;
        gridBackgrounsRenderer.enabled = true;
        CurrentGym.StartDesign();
        CameraManager.StartDesign();
        if (GoldStash != null)
        {
            GoldStash.ShowNode(false);
        }

        // Snapshot every item's current position and rotation; RestoreItemsPositions copies these
        // back if the edit is discarded.
        foreach (var item in Singleton<GymManager>.Instance.Gym.Items)
        {
            GymBoughtItem bItem = item.Value;
            bItem.BackupPositionX = bItem.PositionX;
            bItem.BackupPositionY = bItem.PositionY;
            bItem.BackupRotation = bItem.Rotation;
        }
        // World-space UI stays hidden until StopDesign turns it back on.
        worldUIroot.gameObject.SetActive(false);

    }

    public void StopDesign()
    {
        DesignPhaseActive = false;
        CameraManager.StopDesign();
        gridBackgrounsRenderer.enabled = false;
        CurrentGym.StopDesign();
        if (GoldStash != null)
        {
            GoldStash.ShowNode(true);
        }
        worldUIroot.gameObject.SetActive(true);
    }

    public bool SetItemPositionByTouch(GymItem gymItem)
    {
        // Casts a ray from the design camera through the pointer position, up to 10000 units,
        // against layer 18 only.
        Ray ray = Singleton<GymDesignManager>.Instance.CameraManager.Camera.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit,10000f, GymLayerMask))
        {
            // The item moves only when its target, the hit point minus the grab offset, is more
            // than 1.05 units away; from (3, 0, 5) to a target at (3.8, 0, 5.2), about 0.82 away,
            // it stays put.
            if (Vector3.Distance(gymItem.transform.position, hit.point - gymItem.touchOffset) > 1.05f)
            {
                // Reparenting before setting the world position makes the localPosition below
                // relative to itemsParent.
                gymItem.transform.parent = CurrentGym.itemsParent.transform;
                gymItem.transform.position = hit.point - gymItem.touchOffset;
                // Local x and z are truncated toward zero by the int cast, then shifted by the
                // grid center: local x 4.7 with center x 2 gives 4 - 2 = 2.
                gymItem.transform.localPosition = new Vector3((int)gymItem.transform.localPosition.x - currentGym.GymGrid.gridCenterPosition.x, 0,
                    (int)gymItem.transform.localPosition.z + currentGym.GymGrid.gridCenterPosition.y);
            }
            // Validity is reported even when the item did not move, so callers can still mark it.
            return CurrentGym.IsValidPosition(gymItem);
        }
        else
        {
            return false;
        }
    }

    public void RemoveAllItems()
    {
        RemoveAllItems(Singleton<GymManager>.Instance.Gym.Items);
    }

    /// <summary>
    /// Removes every key of the given dictionary from the current gym, one call per entry.
    /// </summary>
    public void RemoveAllItems(Dictionary<long, GymBoughtItem> boughtItems)
    {
        foreach (KeyValuePair<long, GymBoughtItem> pair in boughtItems)
        {
            CurrentGym.RemoveFromGym(pair.Key);
        }
    }

    public void SpawnAllGymItems()
    {
        // Any item already in the gym counts as a full spawn, so nothing is spawned twice; a
        // warning is logged instead.
        if (CurrentGym.ItemsInGym.Count > 0)
        {
            Log.w("The items in gym are spawned");
            return;
        }
        SpawnAllItems(Singleton<GymManager>.Instance.Gym.Items);
    }

    // Spawn changes position, won't move the objects if unput wrong position won't be true (in the Inventory)
    public void SpawnAllItems(Dictionary<long, GymBoughtItem> items, bool unputWrongItems = true)
    {
        // Each item flagged isOnGym is spawned and checked; invalid ones are collected and removed
        // when unputWrongItems is true, and every other spawned item is marked on the grid.
        List<long> itemIdsForUnput = new List<long>();
        foreach (KeyValuePair<long, GymBoughtItem> pair in items)
        {
            GymBoughtItem bItem = pair.Value;
            if (bItem.isOnGym)
            {
                CurrentGym.SpawnOnGym(bItem, false, false);
                if (!CurrentGym.IsValidPosition(bItem.GymSceneItem) && unputWrongItems != false)
                {
                    Log.e("Item has invalid position {0}, removing from gym ", bItem.BoughtID);
                    itemIdsForUnput.Add(bItem.BoughtID);
                    CurrentGym.RemoveFromGym(bItem.BoughtID);
                }
                else
                {
                    CurrentGym.PlaceOnGymGrid(bItem.GymSceneItem);
                }
            }
        }

        // The collected IDs go to the server in one unput request with no callbacks, sent even
        // when the list is empty.
        Singleton<GymManager>.Instance.UnputItemsRequest(itemIdsForUnput.ToArray(), null, null);
        // Path data is rebuilt after all placements and removals.
        UpdateItemsPath();
    }

    public bool MoveItemAround(GymItem theItem)
    {
        // Paints the item as correct or incorrect by the position check and returns the same
        // result.
        if (SetItemPositionByTouch(theItem))
        {
            theItem.MarkCorrect();
            return true;
        }
        else
        {
            theItem.MarkIncorrect();
            return false;
        }
    }

    public void GetGymItemPosition(GymBoughtItem gymBoughtItem, out Nullable<byte> newPositionX, out Nullable<byte> newPositionY, out Nullable<byte> newRotation)
    {
        // Outputs stay null when the item has no scene object.
        newPositionX = null;
        newPositionY = null;
        newRotation = null;
        if (gymBoughtItem.GymSceneItem != null)
        {
            // The item's first edge point is converted to grid cell coordinates, stored as bytes
            // along with the scene item's rotation.
            var gridCellsVector = currentGym.GymGrid.GetGridCellsVector(new Vector2(gymBoughtItem.GymSceneItem.EdgePoints[0].x, gymBoughtItem.GymSceneItem.EdgePoints[0].y));
            newPositionX = (byte)gridCellsVector.x;
            newPositionY = (byte)gridCellsVector.y;
            newRotation = gymBoughtItem.GymSceneItem.rotation;
        }
    }

    /// <summary>
    /// Callbacks kept from the latest save so server replies can report to them;
    /// UnsubscribeFromCallbacks clears them.
    /// </summary>
    private Action AllItemsSaveSucceed;
    private Action AllItemsSaveFailed;
    public bool SaveItemsPosition(Action AllItemsSaveSucceed, Action AllItemsSaveFailed, Action AllItemsSaveCancel, float timeOut)
    {
        // If any spawned item is blocked, the player must confirm first; true is returned at once
        // and the outcome arrives through the callbacks or AllItemsSaveCancel.
        if (Singleton<GymManager>.Instance.Gym.Items.Any(item => item.Value.GymSceneItem != null && item.Value.GymSceneItem.IsBlocked()))
        {
            Singleton<PopupSystem>.Instance.ShowConfirmationPopup(I2.Loc.ScriptLocalization.Screens_Popup.itemsBlocked,
            () =>
            {
                // A false result means no reply is awaited, so success is reported right away.
                if (!SaveGymItemsPosition(AllItemsSaveSucceed, AllItemsSaveFailed))
                {
                    AllItemsSaveSucceed();
                }
            },
                AllItemsSaveCancel); return true;
        }

        // True means the caller should wait for AllItemsSaveSucceed or AllItemsSaveFailed; false
        // means no item needed a change.
        return SaveGymItemsPosition(AllItemsSaveSucceed, AllItemsSaveFailed);
    }

    private bool SaveGymItemsPosition(Action AllItemsSaveSucceed, Action AllItemsSaveFailed)
    {
        // Resets reply state for this save; the counter stays 0 unless some item changed.
        ItemSaveFailed = false;
        ItemsPutWaitingCounter = 0;
        this.AllItemsSaveSucceed = AllItemsSaveSucceed;
        this.AllItemsSaveFailed = AllItemsSaveFailed;
        // Every scene item is first taken off the grid, so the checks below see only cells of
        // items re-placed earlier in the second loop.
        foreach (KeyValuePair<long, GymBoughtItem> pair in Singleton<GymManager>.Instance.Gym.Items)
        {
            if (pair.Value.GymSceneItem != null)
            {
                CurrentGym.RemoveFromGymGrid(pair.Value.GymSceneItem);
            }
        }
        List<PutGymItemDTO> putGymItemDTOlist = new List<PutGymItemDTO>();
        List<long> unputGymItemDTOlist = new List<long>();
        foreach (KeyValuePair<long, GymBoughtItem> pair in Singleton<GymManager>.Instance.Gym.Items)
        {
            Nullable<byte> newPositionX;
            Nullable<byte> newPositionY;
            Nullable<byte> newRotation;
            GetGymItemPosition(pair.Value, out newPositionX, out newPositionY, out newRotation);
            // An item in an invalid spot is unput even if its stored values match.
            bool itemWithWrongPosition = pair.Value.GymSceneItem != null && !CurrentGym.IsValidPosition(pair.Value.GymSceneItem);
            if (itemWithWrongPosition ||   pair.Value.PositionChanged(newPositionX, newPositionY, newRotation, HasEntranceConnection(pair.Value)))
            {
                // Two replies are awaited, one from the place request and one from the unput
                // request.
                ItemsPutWaitingCounter = 2;
                if (!itemWithWrongPosition && pair.Value.GymSceneItem!=null)
                {
                    // All three values are set here, since GetGymItemPosition fills them whenever
                    // a scene item exists.
                    putGymItemDTOlist.Add(new PutGymItemDTO(pair.Value.BoughtID, newPositionX.Value, newPositionY.Value, newRotation.Value, HasEntranceConnection(pair.Value)));
                    CurrentGym.PlaceOnGymGrid(pair.Value.GymSceneItem);
                }
                else
                {
                    // Items with no scene object, or in an invalid spot, are unput and removed
                    // from the gym.
                    unputGymItemDTOlist.Add(pair.Value.BoughtID);
                    CurrentGym.RemoveFromGym(pair.Key);
                }
            }
            else
            {
                // Unchanged items go back on the grid cells cleared above.
                if (pair.Value.GymSceneItem != null)
                {
                    CurrentGym.PlaceOnGymGrid(pair.Value.GymSceneItem);
                }
            }
        }
        Singleton<GymManager>.Instance.PlaceItemsRequest(putGymItemDTOlist, ItemsPlaceSucceed, ItemsPlaceFailed);
        Singleton<GymManager>.Instance.UnputItemsRequest(unputGymItemDTOlist.ToArray(), ItemsPlaceSucceed, ItemsPlaceFailed);

        return ItemsPutWaitingCounter > 0;

    }

    private bool HasEntranceConnection(GymBoughtItem boughtItem)
    {
        // True only when a scene object exists and is not blocked; the flag is sent with each put
        // and used in change checks.
        return boughtItem.GymSceneItem != null && !boughtItem.GymSceneItem.IsBlocked();
    }

    private int ItemsPutWaitingCounter = 0;
    private bool ItemSaveFailed = false;
    /// <summary>
    /// Runs once per request reply; only the second reply brings the counter to 0 and fires
    /// success, unless a failure came first.
    /// </summary>
    private void ItemsPlaceSucceed()
    {
        ItemsPutWaitingCounter--;
        if (ItemsPutWaitingCounter == 0)
        {
            if (!ItemSaveFailed && AllItemsSaveSucceed != null)
            {
                AllItemsSaveSucceed();
            }
            // CancelInvoke stops any pending Invoke calls on this component once the save settles.
            CancelInvoke();
        }
    }

    private void ItemsPlaceFailed()
    {
        // Only the first failure is reported; after it, the remaining success reply reaches 0
        // without calling AllItemsSaveSucceed.
        if (!ItemSaveFailed)
        {
            ItemSaveFailed = true;
            if (AllItemsSaveFailed != null)
            {
                AllItemsSaveFailed();
            }
            CancelInvoke();
        }
    }

    public void RestoreItemsPositions()
    {
        // Clears the scene, then rewrites each item's stored position from the StartDesign
        // snapshot before respawning those flagged isOnGym.
        RemoveAllItems();
        foreach (KeyValuePair<long, GymBoughtItem> pair in Singleton<GymManager>.Instance.Gym.Items)
        {
            GymBoughtItem bItem = pair.Value;
            bItem.PositionX = bItem.BackupPositionX;
            bItem.PositionY = bItem.BackupPositionY;
            bItem.Rotation = bItem.BackupRotation;

            if (bItem.isOnGym)
            {
                CurrentGym.SpawnOnGym(bItem, true, false);
            }
        }
        UpdateItemsPath();
    }

    public bool HasItemsChanged()
    {
        foreach (KeyValuePair<long, GymBoughtItem> pair in Singleton<GymManager>.Instance.Gym.Items)
        {
            GymBoughtItem bItem = pair.Value;
            Nullable<byte> newPositionX;
            Nullable<byte> newPositionY;
            Nullable<byte> newRotation;
            GetGymItemPosition(bItem, out newPositionX, out newPositionY, out newRotation);

            // Returns true at the first item whose grid position, rotation or entrance state
            // differs by PositionChanged; an empty item list gives false.
            if (bItem.PositionChanged(newPositionX, newPositionY, newRotation, HasEntranceConnection(bItem)))
            {
                return true;
            }
        }
        return false;
    }

    public void ShowGoldStash()
    {
        if (GoldStash != null)
        {
            GoldStash.ShowNode(true);
        }
    }

    public void HideGoldStash()
    {
        if (GoldStash != null)
        {
            GoldStash.ShowNode(false);
        }
    }

    public void UpdateItemsPath()
    {
        // Without a gym there is no grid to refresh.
        if (CurrentGym == null)
        {
            return;
        }
        // The path grid is rebuilt before pathability is checked against it.
        CurrentGym.GymGrid.UpdatePathGrid();
        CurrentGym.CheckItemsPathable();
    }

    public void UnsubscribeFromCallbacks()
    {
        // Later server replies then find null callbacks and report nothing.
        AllItemsSaveSucceed = null;
        AllItemsSaveFailed = null;
    }
}
