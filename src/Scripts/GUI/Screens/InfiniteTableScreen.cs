using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Paged list screen. Subclasses override GetData and pass each page to the callback.
/// </summary>
public class InfiniteTableScreen : MMAScreen {
    [SerializeField]
    protected LoopScrollViewManager chatviewManager;

    [SerializeField]
    private int updateDataBounds = 5;
    [SerializeField]
    protected int getDataCount = 20;

    protected bool gotAllTheData = false;

    private int lastRequestedStartPlace = -1;

    public override void Init()
    {
        // Runs once, so the bounds handler is not subscribed twice.
        if (isInited) return;

        chatviewManager.itemDatas.Clear();
        chatviewManager.OnChangedVisibleBounds += ChangedTableVisibleBounds;

        lastRequestedStartPlace = 0;
        GetData(0, getDataCount, TableDataReceived);

        base.Init();
    }

    // atTop: Older entries go before the shown ones
    protected virtual void TableDataReceived(List<object> objectReceived, bool atTop)
    {
        if (gotAllTheData)
        {
            return;
        }

        // An empty page marks the end, and no further pages are requested.
        if (objectReceived.Count == 0)
        {
            gotAllTheData = true;
            return;
        }

        // atTop pages are put before the shown entries; others are appended.
        if (atTop)
            chatviewManager.itemDatas.InsertRange(0, objectReceived);
        else
            chatviewManager.itemDatas.AddRange(objectReceived);

        chatviewManager.RefreshLoopScrollView();
    }

    /// <summary>
    /// The default does nothing, so the callback is never called.
    /// </summary>
    public virtual void GetData(int startPlace, int count, Action<List<object>, bool> receivedCallback)
    {
    }

    protected void ChangedTableVisibleBounds(int minIndex, int maxIndex)
    {
        // Asks for the next page when fewer than updateDataBounds entries lie past the last
        // visible one. For example, with 20 entries and maxIndex 16, 4 < 5 requests from 20.
        // lastRequestedStartPlace stops a second request for the same start.
        if (!gotAllTheData && chatviewManager.itemDatas.Count - maxIndex < updateDataBounds
            && chatviewManager.itemDatas.Count != lastRequestedStartPlace)
        {
            lastRequestedStartPlace = chatviewManager.itemDatas.Count;
            GetData(chatviewManager.itemDatas.Count, getDataCount, TableDataReceived);
        }
    }
}
