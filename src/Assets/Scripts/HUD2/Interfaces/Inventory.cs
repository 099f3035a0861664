/*
 * Holds the inventory strip: a UIGrid of InventoryItem entries, each built from a set of bought
 * items and kept in the items list. Every change that affects layout calls grid.Reposition so the
 * grid stays packed. MarkItem and ClearSelection keep at most one entry highlighted as selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Obravel.Extentions;

public class Inventory : MonoBehaviour
{
	public Action<InventoryItem> OnItemSelected;
	public Action<InventoryItem> OnItemDraged;
	public Action<InventoryItem> OnItemReleased;

    [SerializeField]
    public UIScrollView scrollView;

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private InventoryItem inventoryItemPrefab;

    [SerializeField]
    private UISprite backSprite;

    private List<InventoryItem> items = new List<InventoryItem>();

    private Vector3 pressPos;
    private float moveDistanceX;

    public List<InventoryItem> Items
    {
        get { return items; }
    }

    private InventoryItem SelectedItem { get; set; }

    private void Start()
    {
        // Pins the strip to the bottom of the UI. With a UI height of 1080 and a back sprite 200
        // high, y = -540 + 100 = -440.
        transform.localPosition = new Vector3(transform.localPosition.x,
            -Singleton<ScreensManager>.Instance.GetUISizes().y / 2 + backSprite.height / 2f, transform.localPosition.z);
    }

    /// <summary>
    /// Returns the first entry whose ID group contains the scene item. InventoryItem.FindItem also
    /// makes that ID the entry's current one.
    /// </summary>
    public InventoryItem FindInventoryItem(GymItem gymItem)
    {
        foreach (var item in items)
        {
            if (item.FindItem(gymItem) != null)
                return item;
        }
        return null;
    }

    public InventoryItem CreateItem(Dictionary<long, GymBoughtItem> gymBoughtItems, Action<InventoryItem> onPress, Texture2D _icon)
	{
        // Only the dictionary keys, which are the bought IDs, are passed to the new entry.
        var itemCreated = ScreenElementsManager.CreateInventoryItem(grid, inventoryItemPrefab, onPress, gymBoughtItems.Keys.ToList(), _icon);

		items.Add(itemCreated);

        return itemCreated;
    }

    public void UpdateAllItems()
    {
        foreach (var item in items)
        {
            item.UpdateItem();
        }
        grid.Reposition();
    }

    public void UpdateItem(InventoryItem inventoryItem)
    {
        inventoryItem.UpdateItem();
        grid.Reposition();
    }

    /// <summary>
    /// Clears the selection reference before destroying the entry, so a later MarkItem or
    /// ClearSelection does not unmark the destroyed entry.
    /// </summary>
    public void RemoveItem(InventoryItem inventoryItem)
    {
        inventoryItem.Unmark();
        items.Remove(inventoryItem);
        if (SelectedItem == inventoryItem)
            SelectedItem = null;
        Destroy(inventoryItem.gameObject);
        grid.Reposition();
    }

    /// <summary>
    /// Only reactivates the entry and repacks the grid; it does not add the entry to the items
    /// list.
    /// </summary>
    public void AddItem(InventoryItem inventoryItem)
    {
        inventoryItem.gameObject.SetActive(true);
        grid.Reposition();
    }

    public void ResetGrid()
    {
        grid.Reposition();
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Does nothing when the entry is already selected. Otherwise it unmarks the previous selection
    /// first, so only one entry stays highlighted.
    /// </summary>
    public void MarkItem(InventoryItem inventoryItem)
    {
        if (SelectedItem != inventoryItem)
        {
            if (SelectedItem != null)
            {
                SelectedItem.Unmark();
            }
            SelectedItem = inventoryItem;
            SelectedItem.Mark();
        }
    }

    public void ClearSelection()
    {
        if (SelectedItem != null)
        {
            SelectedItem.Unmark();
            SelectedItem = null;
        }
    }
}
