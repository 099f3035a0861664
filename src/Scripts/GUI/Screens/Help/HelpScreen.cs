/*
 * Three-level help browser made of topic tabs, a submenu list for the selected topic, and a page
 * of help elements for the selected submenu. Start groups every stored help element by topic and
 * submenu, then InitTabs builds the tabs and selects the first one. Selecting a tab rebuilds the
 * submenu list, and selecting a submenu replaces the page.
 */
using UnityEngine;
using System.Collections.Generic;
using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;

public class HelpScreen : MMAScreen
{
	[SerializeField]
	private GameObject tabPrefab;
	[SerializeField]
	private GameObject listItemPrefab;
	[SerializeField]
	private GameObject pagePrefab;

	[SerializeField]
	private GameObject tabGrid;
	[SerializeField]
	private GameObject subMenuGrid;
	[SerializeField]
	private GameObject pageView;

	private HelpPage activePage;

	/// <summary>
	/// Maps topic id to submenu id to element ids; the sorted keys make tabs and submenus appear in
	/// ascending id order.
	/// </summary>
	private SortedDictionary<byte, SortedDictionary<byte, List<byte>>> elements;
	private List<HelpTopicTab> activeTabs;
	private HelpTopicTab selectedTab;
	private List<HelpListItem> activeSubMenus;
	private HelpListItem selectedSub;

	void Start()
	{
		elements = new SortedDictionary<byte, SortedDictionary<byte, List<byte>>>();
		foreach (KeyValuePair<byte, HelpElementsGRSI> item in Storage.GetGrid<HelpElementsGSI>().Values)
		{
			if(!elements.ContainsKey(item.Value.TopicId))
			{
				elements.Add(item.Value.TopicId, new SortedDictionary<byte, List<byte>>());
			}
			if(!elements[item.Value.TopicId].ContainsKey(item.Value.SubmenuId))
			{
				elements[item.Value.TopicId].Add(item.Value.SubmenuId, new List<byte>());
			}
			elements[item.Value.TopicId][item.Value.SubmenuId].Add(item.Key);
		}
		InitTabs();
	}

	public void InitTabs()
	{
		activeTabs = new List<HelpTopicTab>();
		foreach (KeyValuePair<byte, SortedDictionary<byte, List<byte>>> item in elements)
		{
			HelpTopicTab tab = NGUITools.AddChild(tabGrid, tabPrefab).GetComponent<HelpTopicTab>();
			tab.Init(item.Key, item.Value, OnTabClicked);
			activeTabs.Add(tab);
		}
		// With no help data no tab exists, and nothing is selected.
		if (activeTabs.Count > 0)
		{
			OnTabClicked(activeTabs[0]);
		}
	}

	public void OnTabClicked(HelpTopicTab tab)
	{
		if (selectedTab != null)
		{
			selectedTab.ToggleSelected(false);
		}
		selectedTab = tab;
		selectedTab.ToggleSelected(true);
		InitList(tab.topicID, elements[tab.topicID]);
	}

	public void InitList(byte topicID, SortedDictionary<byte, List<byte>> submenusData)
	{
		// Null only before the first tab selection; after that, the earlier submenu items are
		// destroyed before the new list is built.
		if (activeSubMenus != null)
		{
			foreach (HelpListItem item in activeSubMenus)
			{
				Destroy(item.gameObject);
			}
		}
		activeSubMenus = new List<HelpListItem>();
		foreach (KeyValuePair<byte, List<byte>> item in submenusData)
		{
			HelpListItem submenu = NGUITools.AddChild(subMenuGrid, listItemPrefab).GetComponent<HelpListItem>();
			submenu.Init(topicID, item.Key, item.Value, OnSubMenuClicked);
			activeSubMenus.Add(submenu);
		}
		subMenuGrid.GetComponent<UIGrid>().Reposition();
		subMenuGrid.GetComponent<UIGrid>().enabled = true;
	}

	public void OnSubMenuClicked(HelpListItem sub)
	{
		if (selectedSub != null)
		{
			selectedSub.ToggleSelected(false);
		}

		selectedSub = sub;
		selectedSub.ToggleSelected(true);

		InitPage(sub.topicID, sub.submenuID);
	}

	public void InitPage(byte topicID, byte submenuID)
	{
		// Only one page exists at a time: the old one is destroyed, and the scroll view is reset
		// to its start position for the new page.
		if (activePage != null)
		{
			Destroy(activePage.gameObject);
		}
		activePage = NGUITools.AddChild(pageView, pagePrefab).GetComponent<HelpPage>();
		activePage.Init(elements[topicID][submenuID]);
		pageView.GetComponent<UIScrollView>().ResetPosition();
	}
}
