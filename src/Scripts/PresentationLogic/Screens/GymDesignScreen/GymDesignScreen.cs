/*
 * Runs the gym editing screen, where the player places, moves, rotates, removes and sells gym
 * items by linking an inventory widget to scene items through the GymDesignManager and GymManager
 * singletons. Init starts design mode, and OnResoursesLoaded hides the loading animation, wires
 * inventory events and builds one inventory entry per item type. The current entry lives in
 * selectedInventoryItem, whose setter drives four panel tweens, while Update drags the selected
 * item as long as onMoveItem is set. Press and release handlers on scene items, on inventory
 * entries and on the background coordinate through the flags BackGroundPressed, wasItemPressed and
 * OnMovedFromInventory. SaveAndClose first merges a fresh server item list and then saves,
 * RestoreAndClose reverts, and Close unsubscribes everything it wired.
 */
using Obravel.Operations.CustomOperations;
using Obravel.Operations.DataTransferObjects;
using Assets.Scripts.Helper;
using Common.Enums;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using Common.Types;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GymDesignScreen : MMAScreen {
  [SerializeField]
  private Inventory inventory;

  [SerializeField]
  private TweenPosition rotatePanelTween;

  [SerializeField]
  private TweenPosition itemActionTween;

  [SerializeField]
  private TweenPosition removeAllActionTween;

  [SerializeField]
  private TweenScale buttonDrawer;

  [SerializeField]
  private TweenAlpha buttonDrawerAlpha;

  private InventoryItem _selectedInventoryItem;

  /// <summary>
  /// Clearing the selection sends the panels forward through CheckHidePanelsDelayed, selecting an
  /// entry with a scene item plays them in reverse, and selecting an entry without one leaves the
  /// panels unchanged.
  /// </summary>
  private InventoryItem selectedInventoryItem {
    get {
      return _selectedInventoryItem;
    }
    set {
      _selectedInventoryItem = value;
      if (_selectedInventoryItem == null) {
        CheckHidePanelsDelayed();
      } else {
        if (_selectedInventoryItem.GetItem() != null) {
          rotatePanelTween.PlayReverse();
          itemActionTween.PlayReverse();
          buttonDrawer.PlayReverse();
          buttonDrawerAlpha.PlayReverse();
        }
      }
    }
  }

  [SerializeField]
  private UIWidget SaveButtonWidget;

  /// <summary>
  /// It acts at once and does nothing while an entry is still selected, so panels only go forward
  /// with no selection.
  /// </summary>
  private void CheckHidePanelsDelayed() {
    if (_selectedInventoryItem != null) {
      return;
    }

    rotatePanelTween.PlayForward();
    itemActionTween.PlayForward();
    buttonDrawer.PlayForward();
    buttonDrawerAlpha.PlayForward();
  }

  /// <summary>
  /// base.Init is deferred to OnResoursesLoaded, and the loading animation shown here stays up
  /// until that method hides it.
  /// </summary>
  public override void Init() {
    Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
    Singleton<IconManager>.Instance.PreloadIconsFromInventory(this);
    Singleton<GymDesignManager>.Instance.StartDesign();
  }


  public override void OnResoursesLoaded() {
    Singleton<PopupSystem>.Instance.HideLoadingAnimation();

    base.Init();

    // The chained assignment puts all four tweens at their forward end, the same state
    // CheckHidePanelsDelayed produces when nothing is selected.
    buttonDrawerAlpha.tweenFactor =
    buttonDrawer.tweenFactor =
    itemActionTween.tweenFactor =
    rotatePanelTween.tweenFactor = 1;

    inventory.OnItemSelected += SelectInventoryItem;
    inventory.OnItemDraged += DragInventoryItem;
    inventory.OnItemReleased += ReleaseInventoryItem;

    // In a tutorial no inventory is generated and resourcesLoaded stays false, so drag navigation
    // is never shown; ActivateTutorial creates the inventory entry instead.
    if (!Singleton<TutorialManager>.Instance.isTutorial) {
      StartCoroutine(GenerateInventory());
      SetRemoveAll();
      Singleton<GymManager>.Instance.Gym.OnItemDeletedReceivedResponse += SellItemPosprocessed;

      resourcesLoaded = true;
      // Highlights need both this flag and navigationSet, so whichever of this method and
      // ShowNavigation runs last shows them.
      TryToShowItemsDragNavigation();
    }
  }

  /// <summary>
  /// Builds one entry per PairedItems key, grouping every bought copy of that type, and gives
  /// placed copies the press callbacks. Entries without a NotPlacedItemID are hidden. ResetGrid
  /// runs only after three frames have ended.
  /// </summary>
  private IEnumerator GenerateInventory() {
    foreach (var inventoryItem in Singleton<GymManager>.Instance.Gym.PairedItems) {
      Texture2D texture = Singleton<IconManager>.Instance.GetIcon(IconType.GymItem, inventoryItem.Key);
      if (texture == null) {
        // A missing icon is only logged, and the entry is still created with a null texture.
        Obravel.Logger.Log.w("Didn't find icon - {0}", inventoryItem.Key);
      }
      InventoryItem item = inventory.CreateItem(inventoryItem.Value, SelectInventoryItem, texture);

      foreach (var boughtItem in inventoryItem.Value) {
        if (boughtItem.Value.isOnGym && boughtItem.Value.GymSceneItem != null) {
          boughtItem.Value.GymSceneItem.SetPressCallbacks(ItemPressed, ItemReleased);
        }
      }

      if (item.NotPlacedItemID == null) {
        item.Hide();
      }
    }

    yield return new WaitForEndOfFrame();
    yield return new WaitForEndOfFrame();
    yield return new WaitForEndOfFrame();
    inventory.ResetGrid();
  }

  /// <summary>
  /// The two checks cover every count: an empty gym plays the remove-all tween forward and any
  /// placed item plays it in reverse. A null tween is skipped.
  /// </summary>
  private void SetRemoveAll() {
    if (removeAllActionTween != null) {
      if (Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym.Count == 0) {
        removeAllActionTween.PlayForward();
      } else if (Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym.Count > 0) {
        removeAllActionTween.PlayReverse();
      }
    }
  }

  /// <summary>
  /// Teardown reverses what OnResoursesLoaded and GenerateInventory wired. CancelInvoke also drops
  /// a pending SaveSucceed queued by SaveAndClose.
  /// </summary>
  public override void Close() {
    Singleton<GymDesignManager>.Instance.UnsubscribeFromCallbacks();
    foreach (var inventoryItem in Singleton<GymManager>.Instance.Gym.Items) {
      if (inventoryItem.Value.GymSceneItem != null) {
        inventoryItem.Value.GymSceneItem.ClearPressCallbacks();
      }
    }
    Singleton<GymManager>.Instance.Gym.OnItemDeletedReceivedResponse -= SellItemPosprocessed;


    try{
      CancelInvoke();
    }catch{}

    base.Close();
  }

  /// <summary>
  /// Limit, in screen pixels, on horizontal mouse travel summed into dragDistance. Past it,
  /// OnHoverIn no longer sets BackgroundHover, so a long drag stops spawning the item.
  /// </summary>
  private float dragStopMovingOutDistance = 300;

  /// <summary>
  /// Ignored unless OnBackgroundPressed has set BackGroundPressed. If a different item is selected
  /// and is not landed, the press is redirected to it; if it is landed, its position is saved, or
  /// the selection is cleared on failure. The item is then taken off the grid so its cells are free
  /// while it moves.
  /// </summary>
  public void ItemPressed(GymItem theItem) {
    if (!BackGroundPressed) {
      return;
    }

    var theFinalItem = theItem;

    if (selectedInventoryItem != null && selectedInventoryItem.GetItem() != null && selectedInventoryItem.GetItem().BoughtID != theItem.BoughtID) {
      if (!selectedInventoryItem.GetItem().isLanded) {
        theFinalItem = selectedInventoryItem.GetBoughtItem().GymSceneItem;
      } else {
        if (!SetNewItemPosition(selectedInventoryItem.GetItem(), true)) {
          ClearSelection(true);
        }
      }
    }

    wasItemPressed = true;

    onMoveItem = true;

    // Clears when nothing is selected or the selection is a different scene item, with its
    // rotation reset.
    if (selectedInventoryItem == null
        || (selectedInventoryItem.GetItem() != null
        && selectedInventoryItem.GetItem().BoughtID != theFinalItem.BoughtID)) {
      ClearSelection(true);
    }

    theFinalItem.Hover();

    inventory.ClearSelection();

    // The setter plays the panels in reverse because the found entry has a scene item.
    selectedInventoryItem = inventory.FindInventoryItem(theFinalItem);

    // The same call ClearSelectionOnBackground uses; its returned distance is ignored here.
    Singleton<GymDesignManager>.Instance.CameraManager.OnPressed(false);

    if (theFinalItem.hasValidPosition) {
      Singleton<GymDesignManager>.Instance.CurrentGym.RemoveFromGymGrid(theFinalItem);
    }

    Singleton<GymDesignManager>.Instance.UpdateItemsPath();
  }

  /// <summary>
  /// Acts only after a press that started a move. After an inventory drag it only saves the
  /// position, while a floating scene item is positioned and then landed if its spot is valid.
  /// </summary>
  public void ItemReleased(GymItem theItem) {
    if (!onMoveItem) {
      return;
    }

    onMoveItem = false;

    if (OnMovedFromInventory) {
      if (theItem != null) {
        if (!SetNewItemPosition(theItem, true)) {
        }
      }
    } else {
      if (theItem != null && !theItem.isLanded) {
        SetNewItemPosition(theItem, true);
        if (theItem.hasValidPosition) {
          theItem.Land();
        }
      }
    }

    Singleton<GymDesignManager>.Instance.UpdateItemsPath();
  }

  bool IsOnTraining(GymBoughtItem gbi) {
    return Singleton<Assets.Scripts.Helper.TrainingHelper>.Instance.isOnTraining(Assets.Scripts.Helper.TrainingComponent.ITEM, gbi.BoughtID);
  }

  /// <summary>
  /// Returns the entry to the inventory and removes its placed copy from the gym when it has a
  /// bought ID, then deselects and refreshes paths.
  /// </summary>
  void RemoveItemValid() {
    inventory.AddItem(selectedInventoryItem);
    if (selectedInventoryItem.GymBoughtItemID != null) {
      Singleton<GymDesignManager>.Instance.CurrentGym.RemoveFromGym(selectedInventoryItem.GymBoughtItemID.Value, true);
    }
    selectedInventoryItem.UpdateItem();
    ClearSelection(true);
    Singleton<GymDesignManager>.Instance.UpdateItemsPath();
  }

  void FinishTrainingConfirm(System.Action confirmAction) {
    Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.item_used, () => { });
  }

  /// <summary>
  /// Returns true, after showing a popup, when the quest item list is null or shares any ID with
  /// itemIDs; for example, quest IDs {5, 7} and items {7} give true.
  /// </summary>
  bool IsQuestUsing(short[] itemIDs, QuestAction questAction) {
    var usedItemsIDs = Singleton<AchievementManager>.Instance.GetProgressQuestItemIDs(questAction);
    if (usedItemsIDs == null || usedItemsIDs.Intersect(itemIDs).Any()) {
      Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.item_questUsing);
      return true;
    }

    return false;
  }

  /// <summary>
  /// Expects a current selection, because it reads its bought item without a null check.
  /// </summary>
  public void RemoveItem() {
    if (IsOnTraining(selectedInventoryItem.GetBoughtItem())) {
      FinishTrainingConfirm(RemoveItemValid);
    } else {
      RemoveItemValid();
    }
      
  }

  /// <summary>
  /// Gathers the type IDs of placed items, skipping any with no bought item, and checks them
  /// against two quest actions. After confirmation, everything is removed only when the ITEM
  /// training cache is empty.
  /// </summary>
  public void RemoveAllPrompt() {
    if (
    IsQuestUsing(Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym
      .Where(i => Singleton<GymManager>.Instance.Gym.GetBoughtItem(i) != null)
      .Select(i => Singleton<GymManager>.Instance.Gym.GetBoughtItem(i).ID).ToArray(), QuestAction.TrainFighter)) {
      return;
    }

    if (
    IsQuestUsing(Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym
      .Where(i => Singleton<GymManager>.Instance.Gym.GetBoughtItem(i) != null)
      .Select(i => Singleton<GymManager>.Instance.Gym.GetBoughtItem(i).ID).ToArray(), QuestAction.PlaceItem)) {
      return;
    }

    Singleton<PopupSystem>.Instance.ShowConfirmationPopup(I2.Loc.ScriptLocalization.Screens_Popup.design_moveToInventory, () => {
      if(!Singleton<TrainingHelper>.Instance.GetTrainingsCache(TrainingComponent.ITEM).Any()){
        RemoveAllConfirm();
      }else{
        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.item_trainingUsing);
      }
    }, null);
  }

  /// <summary>
  /// The loop always reads index 0, so it relies on RemoveFromGym taking that entry out of
  /// ItemsInGym on each pass.
  /// </summary>
  public void RemoveAllConfirm() {
    while (Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym.Count > 0) {
      inventory.AddItem(inventory.FindInventoryItem(Singleton<GymManager>.Instance.Gym.GetGymSceneItem(Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym[0])));
      Singleton<GymDesignManager>.Instance.CurrentGym.RemoveFromGym(Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym[0], true);
    }
    ClearSelection(true);
    inventory.UpdateAllItems();
  }

  /// <summary>
  /// The shown price is CostGold / 10, so 250 gives 25. The callbacks read selectedInventoryItem
  /// when they run, not when the popup opened. The entry leaves the inventory only when it held the
  /// last copy, and nulling the selection then sends the panels forward.
  /// </summary>
  void SellItemValid() {
    var official_gold = new ItemIdCount(1000, selectedInventoryItem.GetBoughtItem().CostGold / 10);

    Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(string.Format(I2.Loc.ScriptLocalization.Screens_Popup.purchase_sellConfirm, selectedInventoryItem.GetBoughtItem().DisplayName),
      () => {
        Singleton<GymManager>.Instance.SellBoughtItem(selectedInventoryItem.GetBoughtItem().BoughtID, () => {
          var itemDescription = Obravel.Storage.Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.ItemGSI>().Get(selectedInventoryItem.GetBoughtItem().ID);
          AnalyticsAggregator.LogResources(GameAnalyticsSDK.GAResourceFlowType.Sink, "Item", itemDescription.GetGold(itemDescription.Price), "Item", selectedInventoryItem.GetBoughtItem().ID.ToString());
          if (selectedInventoryItem.GymBoughtItemID != null) {
            Singleton<GymDesignManager>.Instance.CurrentGym.RemoveFromGym(selectedInventoryItem.GymBoughtItemID.Value, true);
          }
          Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(I2.Loc.ScriptLocalization.Screens_Popup.purchase_sold, selectedInventoryItem.GetBoughtItem().DisplayName));
          if (selectedInventoryItem.gymBoughtItemIDs.Count == 1) {
            inventory.RemoveItem(selectedInventoryItem);
            selectedInventoryItem = null;
          }
        },null);
      }, null, official_gold);
  }

  public void SellItem() {
    if (IsOnTraining(selectedInventoryItem.GetBoughtItem())) {
      FinishTrainingConfirm(SellItemValid);
    } else {
      SellItemValid();
    }
  }

  /// <summary>
  /// Raised by the gym's deletion response, and refreshes the remove-all tween.
  /// </summary>
  public void SellItemPosprocessed(long itemID) {
    SetRemoveAll();
  }

  public void RotateRight() {
    GridRotationOperation(false);
  }

  public void RotateLeft() {
    GridRotationOperation(true);
  }

  /// <summary>
  /// The bool test on GetItem relies on Unity's object conversion, which also treats a destroyed
  /// item as absent. The item is freed from the grid, rotated, and placed again only if the new
  /// position is valid; otherwise it is marked incorrect and stays off the grid.
  /// </summary>
  private void GridRotationOperation(bool isLeft) {
    if (selectedInventoryItem == null || !selectedInventoryItem.GetItem()) {
      return;
    }

    var item = selectedInventoryItem.GetItem();

    if (item.hasValidPosition) {
      Singleton<GymDesignManager>.Instance.CurrentGym.RemoveFromGymGrid(selectedInventoryItem.GetItem());
    }

    if (isLeft) {
      item.RotateLeft();
    } else {
      item.RotateRight();
    }

    if (SetNewItemPosition(selectedInventoryItem.GetItem(), false)) {
      selectedInventoryItem.GetItem().MarkCorrect();
      Singleton<GymDesignManager>.Instance.CurrentGym.PlaceOnGymGrid(item);
    } else {
      item.MarkIncorrect();
    }


    Singleton<GymDesignManager>.Instance.UpdateItemsPath();
  }

  /// <summary>
  /// The position is computed for the selected entry's bought item; the passed item is only
  /// null-checked and saved. The remove-all tween is refreshed on both outcomes.
  /// </summary>
  public bool SetNewItemPosition(GymItem item, bool placeOnGrid) {
    if (item == null || selectedInventoryItem == null || selectedInventoryItem.GetBoughtItem() == null) {
      return false;
    }

    if (Singleton<GymDesignManager>.Instance.CurrentGym.SetItemPosition(selectedInventoryItem.GetBoughtItem(), placeOnGrid)) {
      item.SaveGymPosition(false);
      SetRemoveAll();
      return true;
    }
    SetRemoveAll();
    return false;
  }

  /// <summary>
  /// Set from SelectInventoryItem until ReleaseInventoryItem; it switches how ItemReleased and
  /// Update treat a release.
  /// </summary>
  private bool OnMovedFromInventory = false;

  /// <summary>
  /// Clears the previous selection first, so its item is either put back on the grid or removed
  /// from the gym. Setting onMoveItem makes Update start tracking this drag.
  /// </summary>
  public void SelectInventoryItem(InventoryItem inventoryItem) {
    ClearSelection(true);
    inventoryItem.GymBoughtItemID = null;
    selectedInventoryItem = inventoryItem;
    onMoveItem = true;
    inventory.MarkItem(inventoryItem);
    OnMovedFromInventory = true;
  }

  /// <summary>
  /// Called each frame by Update while the pointer is over the background. It spawns the scene item
  /// only on the first call, when GetItem is still null, and later calls only keep scrolling
  /// disabled.
  /// </summary>
  public void DragInventoryItem(InventoryItem inventoryItem) {
    if (inventoryItem == null || inventoryItem.GetBoughtItem() == null || inventoryItem != selectedInventoryItem) {
      return;
    }

    inventory.scrollView.enabled = false;

    if (inventoryItem.GetItem() == null) {
      var newGymItem = Singleton<GymDesignManager>.Instance.CurrentGym.SpawnOnGym(inventoryItem.GetBoughtItem(), false, false);
      newGymItem.SetPressCallbacks(ItemPressed, ItemReleased);
      newGymItem.ShowSelectedGrid();
      newGymItem.Hover();
      rotatePanelTween.PlayReverse();
      inventory.UpdateItem(inventoryItem);
    }
  }

  /// <summary>
  /// Always resets the drag flags and re-enables scrolling. If no scene item was spawned, nothing
  /// else happens. On success the entry is selected again so the setter now sees a scene item, and
  /// tutorial and save navigation steps follow.
  /// </summary>
  public void ReleaseInventoryItem(InventoryItem inventoryItem) {
    OnMovedFromInventory = false;
    inventory.scrollView.enabled = true;
    onMoveItem = false;

    if (inventoryItem.GetItem() == null) {
      return;
    }

    var theItem = inventoryItem.GetItem();

    if (!SetNewItemPosition(theItem, true)) {
      CheckHidePanelsDelayed();
    } else {
      Singleton<GymDesignManager>.Instance.CurrentGym.SetCubemapProperties(inventoryItem.GetBoughtItem());
      selectedInventoryItem = inventoryItem;

      if (Singleton<TutorialManager>.Instance.isTutorial) {
        ItemTutorialPlaced(theItem);
      }

      if (ShowingNavigation) {
        ShowSaveNavigation();
      }
    }

    inventory.UpdateItem(inventoryItem);
    Singleton<GymDesignManager>.Instance.UpdateItemsPath();
  }

  /// <summary>
  /// The item returns to its saved gym point; with a valid spot it goes back on the grid, otherwise
  /// its copy is removed from the gym. Nulling the selection sends the panels forward.
  /// </summary>
  public void ClearSelection(bool resetRotation) {
    if (selectedInventoryItem != null && selectedInventoryItem.GetItem() != null) {
      var item = selectedInventoryItem.GetItem();
      item.ResetGymPoint(resetRotation);
      if (item.hasValidPosition) {
        Singleton<GymDesignManager>.Instance.CurrentGym.PlaceOnGymGrid(item);
      } else {
        if (selectedInventoryItem.GymBoughtItemID != null) {
          Singleton<GymDesignManager>.Instance.CurrentGym.RemoveFromGym(selectedInventoryItem.GymBoughtItemID.Value, true);
        }
        selectedInventoryItem.UpdateItem();
      }
    }
    inventory.ClearSelection();
    selectedInventoryItem = null;
    SetRemoveAll();
  }

  private bool onMoveItem = false;

  /// <summary>
  /// While the button is held, horizontal mouse travel is summed; the first frame after a reset
  /// only records the position, because zero marks "no previous position". For example, x going
  /// 100, 180, 150 adds 80 then 30, giving 110. Releasing the button ends an inventory drag and
  /// resets the tracker.
  /// </summary>
  private void Update() {
    if (onMoveItem && selectedInventoryItem != null) {
      if (selectedInventoryItem.GetItem() != null) {
        Singleton<GymDesignManager>.Instance.MoveItemAround(selectedInventoryItem.GetItem());
      }

      if (Input.GetMouseButton(0)) {
        if (prevDragMousePos != Vector3.zero) {
          dragDistance += Mathf.Abs(prevDragMousePos.x - Input.mousePosition.x);
        }
        prevDragMousePos = Input.mousePosition;

        if (BackgroundHover) {
          DragInventoryItem(selectedInventoryItem);
        }
      }

      if (Input.GetMouseButtonUp(0)) {
        if (OnMovedFromInventory) {
          ReleaseInventoryItem(selectedInventoryItem);
        }
        prevDragMousePos = Vector3.zero;
        dragDistance = 0;
      }
    }
  }

  private Vector3 startTouchPosition;

  /// <summary>
  /// Set by ItemPressed so the background release that follows does not deselect the pressed item;
  /// ClearSelectionOnBackground resets it.
  /// </summary>
  private bool wasItemPressed = false;

  private bool BackGroundPressed = false;
  private bool BackgroundHover = false;

  public void OnBackgroundPressed() {
    BackGroundPressed = true;

    Singleton<GymDesignManager>.Instance.CameraManager.OnPressed(true);
  }

  private float dragDistance = 0;

  /// <summary>
  /// Hover only counts while the drag has covered less than dragStopMovingOutDistance, and
  /// scrolling is frozen so the drag does not scroll the inventory.
  /// </summary>
  public void OnHoverIn() {
    if (dragDistance < dragStopMovingOutDistance) {
      BackgroundHover = true;
      inventory.scrollView.enabled = false;
    }
  }

  public void OnHoverOut() {
    BackgroundHover = false;
  }

  Vector3 prevDragMousePos = Vector3.zero;

  public void OnBackgroundReleased() {
    BackGroundPressed = false;

    StartCoroutine(ClearSelectionOnBackground());
  }

  /// <summary>
  /// Waits for the end of the frame so flags set by other handlers in the same frame are seen. It
  /// deselects only when the summed camera move is under 10 and no item was pressed; for example
  /// (3, 4) gives 7 and clears, while (8, 5) gives 13 and keeps the selection.
  /// </summary>
  public IEnumerator ClearSelectionOnBackground() {
    yield return new WaitForEndOfFrame();

    var moveDistance = Singleton<GymDesignManager>.Instance.CameraManager.OnPressed(false);
    if ((moveDistance.x + moveDistance.y < 10) && !wasItemPressed) {
      ClearSelection(true);
    }

    wasItemPressed = false;
  }

  /// <summary>
  /// Server items are merged before saving. If SaveItemsPosition returns false, SaveSucceed is
  /// called by name through Invoke after 0.1 s, so renaming that method breaks this path. On a
  /// request error the selection is cleared, design mode stops and the error is only logged, while
  /// the screen stays open.
  /// </summary>
  public void SaveAndClose() {
    Singleton<PopupSystem>.Instance.ShowLoadingAnimation();

    CustomNetwork.Operations.GetGymItemsOp.SendRequest(response => {
      foreach (var gymItem in response.GymItems.ToDTOEnumerable<GymItemDTO>()) {        
        Singleton<GymManager>.Instance.Gym.UpdateOrAddItem(gymItem);
      }
      if (Singleton<GymDesignManager>.Instance.SaveItemsPosition(SaveSucceed, SaveFailed, SaveCancel, 5 )) {

      } else {
        Singleton<PopupSystem>.Instance.HideLoadingAnimation();
        Invoke("SaveSucceed", 0.1f);
      }

      ClearSelection(true);
    }, new GetGymItemsRequest(), (errorCode) => {
      ClearSelection(true);
      Singleton<GymDesignManager>.Instance.StopDesign();
      Singleton<PopupSystem>.Instance.HideLoadingAnimation();

      OperationErrorHandler.OnlyWriteLogs(errorCode);
    }, null);
  }

  /// <summary>
  /// The navigation quest is marked complete only when the screen was opened with navigation.
  /// </summary>
  private void SaveSucceed() {
    if (ShowingNavigation) {
      Singleton<NavigationQuestsManager>.Instance.MarkCompleted(this);
    }
    Singleton<GymDesignManager>.Instance.UpdateItemsPath();
    Singleton<GymDesignManager>.Instance.StopDesign();
    Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
    Singleton<PopupSystem>.Instance.HideLoadingAnimation();
    Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.COMMIT);
  }

  /// <summary>
  /// The revert and return happen only after the player dismisses the failure popup.
  /// </summary>
  private void SaveFailed() {
    Singleton<PopupSystem>.Instance.HideLoadingAnimation();
    Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.item_saveFail, () => {
      ClearSelection(true);
      Singleton<GymDesignManager>.Instance.RestoreItemsPositions();
      Singleton<GymDesignManager>.Instance.StopDesign();
      Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
    });
  }

  private void SaveCancel() {
    Singleton<PopupSystem>.Instance.HideLoadingAnimation();
  }

  /// <summary>
  /// Confirmation is asked only when items changed; both paths clear the selection before restoring
  /// positions, so the selected item is settled first.
  /// </summary>
  public void RestoreAndClose() {
    if (Singleton<GymDesignManager>.Instance.HasItemsChanged()) {
      Singleton<PopupSystem>.Instance.ShowConfirmationPopup(I2.Loc.ScriptLocalization.Screens_Popup.design_changesApply, () => {
        ClearSelection(true);
        Singleton<GymDesignManager>.Instance.RestoreItemsPositions();
        Singleton<GymDesignManager>.Instance.StopDesign();
        Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
      }, null);
    } else {
      ClearSelection(true);
      Singleton<GymDesignManager>.Instance.RestoreItemsPositions();
      Singleton<GymDesignManager>.Instance.StopDesign();
      Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
    }
  }

  /// <summary>
  /// Stored by ActivateTutorial and passed to PlaceItemsRequest as both its success and its failure
  /// callback.
  /// </summary>
  private System.Action TutorialPlacementComplete;
  short tutorialItemID;

  /// <summary>
  /// Creates and highlights the single inventory entry for itemID, and sets PositionX and PositionY
  /// to null on every copy before deciding whether the entry is hidden. ResetGrid runs at once,
  /// with no frame wait.
  /// </summary>
  public void ActivateTutorial(System.Action TutorialPlacementComplete, short itemID) {
    tutorialItemID = itemID;
    this.TutorialPlacementComplete = TutorialPlacementComplete;

    Dictionary<long, GymBoughtItem> items = Singleton<GymManager>.Instance.Gym.PairedItems[itemID];

    if (items == null || items.Count == 0) {
      Obravel.Logger.Log.e("Can't find item with ID - {0}", itemID);
      return;
    }

    if (items.Count > 1) {
      Obravel.Logger.Log.w("More then one item bought!");
    }

    Texture2D texture = Singleton<IconManager>.Instance.GetIcon(IconType.GymItem, itemID);
    if (texture == null) {
      Obravel.Logger.Log.w("Didn't find icon - {0}", itemID);
    }

    InventoryItem item = inventory.CreateItem(items, SelectInventoryItem, texture);

    ScreenElementsHelper.GetWidgetHighlight(item.GetComponent<UIWidget>());

    foreach (var boughtItem in items) {
      GymBoughtItem theBoughtItem = boughtItem.Value;
      byte? defNullableValue = null;
      boughtItem.Value.PositionY = theBoughtItem.PositionX = defNullableValue;
    }

    if (item.NotPlacedItemID == null) {
      item.Hide();
    }

    inventory.ResetGrid();
  }

  /// <summary>
  /// Each copy with a scene item takes its grid cell from its first edge point and its rotation
  /// from the scene item, and is sent as placed unless the scene item reports being blocked. With
  /// no copies, the callback is called directly if it is set.
  /// </summary>
  public void ItemTutorialPlaced(GymItem theItem) {
    Dictionary<long, GymBoughtItem> items = Singleton<GymManager>.Instance.Gym.PairedItems[tutorialItemID];
    if (items != null && items.Count > 0) {
      var putItems = new List<PutGymItemDTO>();

      foreach (var boughtItem in items) {
        GymBoughtItem theBoughtItem = boughtItem.Value;

        if (theBoughtItem.GymSceneItem == null) {
          continue;
        }

        var gridCells = Singleton<GymDesignManager>.Instance.CurrentGym.GymGrid.GetGridCellsVector(new Vector2(theBoughtItem.GymSceneItem.EdgePoints[0].x, theBoughtItem.GymSceneItem.EdgePoints[0].y));

        theBoughtItem.PositionX = (byte)gridCells.x;
        theBoughtItem.PositionY = (byte)gridCells.y;
        theBoughtItem.Rotation = theBoughtItem.GymSceneItem.rotation;

        putItems.Add(new PutGymItemDTO(theBoughtItem.BoughtID, theBoughtItem.PositionX.Value, theBoughtItem.PositionY.Value, theBoughtItem.Rotation.Value, !theBoughtItem.GymSceneItem.IsBlocked()));
      }

      Singleton<GymManager>.Instance.PlaceItemsRequest(putItems, TutorialPlacementComplete, TutorialPlacementComplete);
    } else {
      if (TutorialPlacementComplete != null) {
        TutorialPlacementComplete();
      }
    }
  }

  public void DeleteTutorial() {
    Dictionary<long, GymBoughtItem> items = Singleton<GymManager>.Instance.Gym.PairedItems[tutorialItemID];

    if (items == null || items.Count == 0) {
      Obravel.Logger.Log.e("Can't find item with ID - {0}", tutorialItemID);
      return;
    }

    foreach (var boughtItem in items) {
      GymBoughtItem theBoughtItem = boughtItem.Value;

      if (theBoughtItem.GymSceneItem != null) {
        theBoughtItem.GymSceneItem.HideArrows();
        theBoughtItem.GymSceneItem.Unmark();
      }
    }
  }

  /// <summary>
  /// The highlight flag is always passed to the base as false, whatever the caller gives.
  /// </summary>
  public override void ShowNavigation(MMAScreen_Type nextScreenType, QuestAction questAction, short[] ids, bool shouldHighlight = true) {
    navigationSet = true;
    base.ShowNavigation(nextScreenType, questAction, ids, false);
    TryToShowItemsDragNavigation();
  }

  private bool resourcesLoaded = false;
  private bool navigationSet = false;
  /// <summary>
  /// An entry is highlighted when NavItemIDS is null or contains its item ID; an entry with a
  /// bought item must also have GymBoughtItemID set, since .Value is read.
  /// </summary>
  void TryToShowItemsDragNavigation() {
    if (navigationSet && resourcesLoaded) {
      inventory.Items.ForEach(i => {
        if (i.GetBoughtItem() != null) {
          if (NavItemIDS == null || NavItemIDS.Contains(Singleton<GymManager>.Instance.Gym.GetBoughtItem(i.GymBoughtItemID.Value).ID)) {
            TutorialHighlight navigationHighlight = AddNavigationHighlight(i.GetComponent<UIWidget>(), false);
            i.navigationHighlight = navigationHighlight;
          }
        }
      });
    }
  }

  /// <summary>
  /// Replaces the current highlights with a single one on the save button.
  /// </summary>
  private void ShowSaveNavigation() {
    HideNavigations(false);
    AddNavigationHighlight(SaveButtonWidget, false);
  }
}
