/*
 * Represents one inventory button for a group of bought item IDs. UpdateItem counts how many of
 * those items exist and are not on the gym, shows the count as "x" plus the number when it is
 * above one, plays a pop animation when the count grows, and hides the button once nothing is left
 * to place. The current ID used by GetBoughtItem and GetItem falls back to the first unplaced ID,
 * and FindItem overwrites it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    [SerializeField]
    private UISprite background;

    [SerializeField]
    private UITexture iconDisplay;

    [SerializeField]
    private UILabel copyLabel;

    private Action<InventoryItem> OnPressAction;

    public List<long> gymBoughtItemIDs;
    private long? gymBoughtItemID;

    /// <summary>
    /// Once a value is cached, it is kept until the setter or FindItem replaces it, even if that
    /// item is placed later.
    /// </summary>
    public long? GymBoughtItemID
    {
        get
        {
            if (gymBoughtItemID == null)
                gymBoughtItemID = NotPlacedItemID;
            return gymBoughtItemID;
        }
        set { gymBoughtItemID = value; }
    }

    public long? NotPlacedItemID
    {
        // The list holds plain longs, so FirstOrDefault yields 0 rather than null when no ID
        // qualifies.
        get { return gymBoughtItemIDs.FirstOrDefault(itemID => (Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemID) != null && !Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemID).isOnGym)); }
    }

    public GymItem GetItem()
    {
        if (GetBoughtItem() != null)
        {
            return GetBoughtItem().GymSceneItem;
        }
        return null;
    }

    /// <summary>
    /// Resolves the current ID through the gym's Items dictionary. Returns null when there is no ID
    /// or the key is absent.
    /// </summary>
    public GymBoughtItem GetBoughtItem()
    {
        if (GymBoughtItemID != null)
        {
            if (Singleton<GymManager>.Instance.Gym.Items.ContainsKey(GymBoughtItemID.Value))
            {
                return Singleton<GymManager>.Instance.Gym.Items[GymBoughtItemID.Value];
            }
        }
        return null;
    }

    private string itemName;
    public string ItemName { get { return itemName; } set { itemName = value; } }

    private int oldCount;
    public int tier = 1;

    public TutorialHighlight navigationHighlight;

    void Awake()
    {
        // Links drag-out on the event trigger to the button's Released handler. Any exception,
        // such as one caused by a missing component, is ignored.
        try
        {
            EventDelegate.Add(GetComponent<UIEventTrigger>().onDragOut, GetComponentInChildren<AnimatedButton>().Released);
        }
        catch{}
    }

    private UIGrid parentGrid = null;

    /// <summary>
    /// Stores the group and the callback, then resets the highlight and runs UpdateItem so the
    /// label and visibility match the gym at once.
    /// </summary>
    public void Init(List<long> theItems, Action<InventoryItem> PressCallback, Texture2D _icon, UIGrid _parentGrid)
    {
        parentGrid = _parentGrid;
        gymBoughtItemIDs = theItems;
        OnPressAction = PressCallback;

        iconDisplay.mainTexture = _icon;

        Unmark();
        UpdateItem();
    }

    public void Mark()
    {
        background.color = Color.white;
    }

    public void Unmark()
    {
        background.color = Constants.DEFAULT_BG_COLOR;
    }

    public void OnPressItem()
    {
        if (OnPressAction != null)
        {
            OnPressAction(this);
        }
    }

    public GymBoughtItem FindItem(GymItem theItem)
    {
        foreach (long itemID in gymBoughtItemIDs)
        {
            var gymBoughtItem = Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemID);
            if (gymBoughtItem != null && gymBoughtItem.GymSceneItem == theItem)
            {
                gymBoughtItemID = gymBoughtItem.BoughtID;
                return gymBoughtItem;
            }
        }
        return null;
    }

    public void UpdateItem()
    {
        // For a group of 4 IDs with one on the gym and one that no longer resolves, the count is 2
        // and the label reads x2. oldCount starts at 0, so the first update of a group that still
        // has unplaced items also triggers wobPop.
        if (gymBoughtItemIDs.Count > 1)
        {
            var itemCount = gymBoughtItemIDs.Count;
            foreach (long itemID in gymBoughtItemIDs)
            {
                var boughtItem = Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemID);
                if (boughtItem == null || boughtItem.isOnGym)
                {
                    itemCount--;
                }
            }
            if (itemCount > oldCount)
            {
                GetComponentInChildren<Animator>().SetTrigger("wobPop");
            }

            oldCount = itemCount;

            copyLabel.text = itemCount > 1 ? "x" + itemCount : string.Empty;
        }
        else
        {
            // Single-ID groups never show a count and leave oldCount unchanged.
            copyLabel.text = string.Empty;
        }

        if (ShouldHide())
        {
            Hide();
        }
        else
        {
            Show();
        }

        // Repacks the parent grid and resets its scroll view so that hidden entries leave no gap.
        if(parentGrid != null)
        {
            parentGrid.Reposition();
            parentGrid.GetComponentInParent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Hides the button unless at least one ID resolves to an item that is not on the gym. An empty
    /// group is always hidden.
    /// </summary>
    private bool ShouldHide()
    {
        foreach (long itemID in gymBoughtItemIDs)
        {
            var boughtItem = Singleton<GymManager>.Instance.Gym.GetBoughtItem(itemID);
            if (boughtItem != null && !boughtItem.isOnGym)
            {
                return false;
            }
        }
        return true;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
