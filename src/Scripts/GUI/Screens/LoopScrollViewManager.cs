using System;
using System.Collections.Generic;
using UnityEngine;

// Scroll view of one item per entry of itemDatas; reports the range of visible entries so that more data can be requested.
// Items are made once the list has started (its owner has set OnPrefabTableInstantiated by then); the visible range is
// reported after a drag or when asked, never from within a refresh, since owners fetch more data when they hear of it.
public class LoopScrollViewManager : MonoBehaviour
{
    // The item class each list's item prefab carries, by the screen that owns the list (prefab data are not written).
    private static readonly Dictionary<string, string> ItemComponents = new Dictionary<string, string>
    {
        { "ShopTrainers", "TrainerElements" }, { "ChatScreen", "ChatItem" }, { "CommunityNews", "CommunityNewsElement" },
        { "FriendsIndex", "FriendItem" }, { "FightFriendsSelect", "FriendFightSelectElement" }, { "Recruit", "RecruitFighterInformation" },
        { "HighscoreScreen", "HighscoreElement" }, { "AchievementsScreen", "AchievementElement" },
        { "FighterHistory", "FightHistoryElement" }, { "AllFightersHistory", "FightHistoryElement" }
    };

    public UIScrollView mScrollView;
    public UIGrid mGrid;
    public GameObject itemPrefab;
    [SerializeField]
    private int visibleItemsCount = 6;

    public List<object> itemDatas = new List<object>();
    public List<UIWidget> mChildren = new List<UIWidget>();

    public Action<GameObject> OnPrefabTableInstantiated;
    public event Action<int, int> OnChangedVisibleBounds;

    private bool locked;
    private bool started;
    private int lastVisibleIndex = -1;
    private Type itemComponent;

    void Start()
    {
        // Bounds are reported after each drag ends.
        mScrollView.onDragFinished += UpdateItemVisable;
        itemComponent = FindItemComponent();
        // Set before refreshing, so entries added before Start get their items here.
        started = true;
        RefreshLoopScrollView();
    }

    // While locked (data being loaded) no visible bounds are reported
    public void Lock()
    {
        locked = true;
    }

    public void Unlock()
    {
        locked = false;
    }

    public void RefreshLoopScrollView()
    {
        // Before Start only the data are kept; Start builds the items.
        if (!started)
            return;

        while (mChildren.Count < itemDatas.Count)
        {
            GameObject item = NGUITools.AddChild(mGrid.gameObject, itemPrefab);
            // Adds the looked-up item class when the prefab lacks it.
            if (itemComponent != null && item.GetComponent(itemComponent) == null)
                item.AddComponent(itemComponent);
            mChildren.Add(item.GetComponent<UIWidget>());
            // The owner's hook runs for each new item before any data is given to it.
            if (OnPrefabTableInstantiated != null)
                OnPrefabTableInstantiated(item);
        }
        // Extra items are destroyed from the end.
        while (mChildren.Count > itemDatas.Count)
        {
            Destroy(mChildren[mChildren.Count - 1].gameObject);
            mChildren.RemoveAt(mChildren.Count - 1);
        }

        // Every item must carry a LoopBaseItem; otherwise GetComponent returns null and the call
        // throws.
        for (int i = 0; i < itemDatas.Count; i++)
            mChildren[i].GetComponent<LoopBaseItem>().UpdateData(itemDatas[i]);

        mGrid.Reposition();
    }

    private Type FindItemComponent()
    {
        MMAScreen owner = GetComponentInParent<MMAScreen>();
        string componentName;
        // Walks base types, so a subclass of a listed screen matches too. With no owner or no
        // match, the prefab is used as it is.
        for (Type type = owner != null ? owner.GetType() : null; type != null; type = type.BaseType)
        {
            if (ItemComponents.TryGetValue(type.Name, out componentName))
                return typeof(LoopBaseItem).Assembly.GetType(componentName);
        }
        return null;
    }

    public void UpdateItemVisable()
    {
        // Nothing is reported while locked or empty, and lastVisibleIndex keeps its old value.
        if (locked || itemDatas.Count == 0)
            return;

        // For example, 20 entries with 6 visible gives 14 hidden. Position 0.5 then gives minIndex
        // 7 and last index 12. With 4 entries, hidden is 0 and the range is 0 to 3.
        int hidden = Mathf.Max(0, itemDatas.Count - visibleItemsCount);
        int minIndex = Mathf.RoundToInt(Mathf.Clamp01(mScrollView.GetCurrentScrollPosition()) * hidden);
        lastVisibleIndex = Mathf.Min(itemDatas.Count, minIndex + visibleItemsCount) - 1;

        if (OnChangedVisibleBounds != null)
            OnChangedVisibleBounds(minIndex, lastVisibleIndex);
    }

    public bool LastItemVisible()
    {
        // Before any report, lastVisibleIndex is -1, so this is true only for an empty list.
        return lastVisibleIndex >= itemDatas.Count - 1;
    }

    public void MoveToBottom(bool animate = true)
    {
        // Without a vertical scroll bar, only the bounds are reported.
        if (mScrollView.verticalScrollBar != null)
            mScrollView.verticalScrollBar.value = 1f;
        UpdateItemVisable();
    }

    public void Reset()
    {
        itemDatas.Clear();
        foreach (var child in mChildren)
            Destroy(child.gameObject);
        mChildren.Clear();
        // Back to the state before any report, so LastItemVisible is true again for the now empty
        // list.
        lastVisibleIndex = -1;
        mScrollView.ResetPosition();
    }
}
