/*
 * Holds community news items and records seen ones in PlayerPrefs under a fixed prefix plus the
 * item's createdAt string, so that string doubles as the item id.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewsManager : Singleton<NewsManager>
{
	private string seenNewsPrefix = "NewsIDmarkedAsSeen_";

	private List<CommunityNewsItem> _communityNews;
	public List<CommunityNewsItem> CommunityNews
	{
		get
		{
			if (_communityNews == null)
			{
				_communityNews = new List<CommunityNewsItem>();
			}

			// Sort order desc by createdAt.
			_communityNews.Sort((CommunityNewsItem a, CommunityNewsItem b) =>
			{
				return b.createdAt.CompareTo(a.createdAt);
			});

			// The sort compares createdAt as strings, so the order follows time only when that
			// format sorts lexically.
			return _communityNews;
		}
	}

	/// <summary>
	/// Counts the amount of unseen news.
	/// </summary>
	/// <returns>The amount of unseen news.</returns>
	public int GetAmountOfUnseenNews()
	{
		int amount = 0;

		foreach (CommunityNewsItem cni in CommunityNews)
		{
			if (!IsMarkedAsSeen(cni.createdAt))
			{
				amount++;
			}
		}

		return amount;
	}

	private bool IsMarkedAsSeen(string id)
	{
		// A missing key reads as 0, so an item counts as seen only after MarkAsSeen stored 1.
		if (PlayerPrefs.GetInt(seenNewsPrefix + id) < 1)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public void MarkAsSeen(string id)
	{
		PlayerPrefs.SetInt(seenNewsPrefix + id, 1);
	}

	public CommunityNewsItem AnythingForPopup()
	{
		if (CommunityNews.Count < 1)
		{
			return null;
		}

		CommunityNewsItem cni = CommunityNews[0];

		// Only the newest item can qualify, and only while it is unseen and flagged important.
		if ((cni != null) && (!IsMarkedAsSeen(cni.createdAt)) && (cni.important))
		{
			return cni;
		}

		return null;
	}
}
