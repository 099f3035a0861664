/*
 * Feeds the news manager's community news list to an infinite scrolling grid, marking each fetched
 * item as seen as it is handed over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Scrolling list of the community news feed that NewsManager holds; the news it shows are seen.
public class CommunityNews : InfiniteGridScreen
{
    protected override int ScrollDataCount { get { return Singleton<NewsManager>.Instance.CommunityNews.Count; } }

    public override void GetData(int startPlace, int count, Action<List<object>> receivedCallback)
    {
        base.GetData(startPlace, count, receivedCallback);

        var news = Singleton<NewsManager>.Instance.CommunityNews;
        var data = new List<object>();
        // Fetching stops at the end of the list, so startPlace 8 and count 5 on 10 items return
        // only items 8 and 9.
        for (int i = startPlace; i < startPlace + count && i < news.Count; i++)
        {
            news[i].MarkSeen();
            data.Add(news[i]);
        }
        receivedCallback(data);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.communityNews);
    }
}
