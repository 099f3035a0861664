/*
 * Feeds a looping scroll view with data fetched in pages as the user nears the end of what is
 * loaded. GetData is the fetch point: the base version only locks the scroll view and shows the
 * loading animation, and it does not call receivedCallback itself. TableDataReceived appends each
 * delivered batch, unlocks the view and refreshes it. ScrollDataCount caps the total and is
 * unlimited by default.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InfiniteGridScreen : MMAScreen {
    [SerializeField]
    protected LoopScrollViewManager scrollViewManager;

    [SerializeField]
    private int updateDataBounds = 5;
    [SerializeField]
    protected int getDataCount = 20;

    private int prevDataCount = -1;
    protected bool gotAllTheData = false;

    protected virtual int ScrollDataCount { get { return int.MaxValue; } }

    public override void Init()
    {
        // Returns early once isInited is set, so the first page is requested only once.
        if (isInited) return;

        InitScroll();

        GetData(0, GetDataMaxIndex(getDataCount), TableDataReceived);

        base.Init();
    }

    protected void InitScroll()
    {
        scrollViewManager.OnPrefabTableInstantiated = TableCellCreated;
        scrollViewManager.itemDatas.Clear();
        scrollViewManager.OnChangedVisibleBounds += ChangedTableVisibleBounds;
    }

    protected virtual void TableCellCreated(GameObject theObject)
    {
    }

    protected virtual void TableDataReceived(List<object> objectReceived)
    {
        if (gotAllTheData)
        {
            return;
        }

        scrollViewManager.Unlock();
        Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
        foreach (object b in objectReceived)
        {
            scrollViewManager.itemDatas.Add(b);
        }
        // A batch that adds nothing leaves the count equal to the previous one and marks the end
        // of the data. After ResetData sets the previous count to 0, an empty first batch ends
        // loading at once; the initial value of -1 needs two empty batches.
        if (prevDataCount == scrollViewManager.itemDatas.Count)
        {
            gotAllTheData = true;
        }
        prevDataCount = scrollViewManager.itemDatas.Count;
        scrollViewManager.RefreshLoopScrollView();
    }

    public virtual void GetData(int startPlace, int count, Action<List<object>> receivedCallback)
    {
        if (gotAllTheData)
        {
            return;
        }

        scrollViewManager.Lock();
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
    }

    protected void ChangedTableVisibleBounds(int minIndex, int maxIndex)
    {
        if (scrollViewManager.itemDatas.Count >= ScrollDataCount) return;
        // With 20 items loaded, maxIndex 16 and updateDataBounds 5, the gap is 20 - 16 = 4, which
        // is below 5, so items from index 20 onward are requested: 20 of them, or fewer if
        // ScrollDataCount caps the end sooner.
        if (scrollViewManager.itemDatas.Count - maxIndex < updateDataBounds)
        {
            GetData(scrollViewManager.itemDatas.Count,
                GetDataMaxIndex(scrollViewManager.itemDatas.Count + getDataCount) - scrollViewManager.itemDatas.Count,
                TableDataReceived);
        }
    }

    protected void ResetData(bool getData = true)
    {
        prevDataCount = 0;
        gotAllTheData = false;
        scrollViewManager.Reset();
        if (getData)
        {
            GetData(0, GetDataMaxIndex(getDataCount),
            TableDataReceived);
        }
    }

    protected int GetDataMaxIndex(int maxIndex)
    {
        return (maxIndex > ScrollDataCount ? ScrollDataCount : maxIndex);
    }

    public void UpdateDataBounds()
    {
        scrollViewManager.UpdateItemVisable();
    }
}
