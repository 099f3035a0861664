/*
 * Guides the player through a chain of screens toward a quest target screen. A fixed screen tree
 * rooted at Main is built on first use. Activating a navigation stores the path from the root to
 * the destination in a NavigationData. ScreensManager open and close events then move that data
 * from activating to active, ask each matching screen to show a hint toward the next screen, and
 * advance or reset the chain. A default navigation, when set, takes precedence over the quest
 * navigation. Completion can be kept in PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using UnityEngine;
using Obravel.Storage;

public class NavigationQuestsManager : Singleton<NavigationQuestsManager>
{
	private NavigationData currentQuestNavData;
	private NavigationData currentDefaultNavData;
	private Dictionary<QuestAction, NavigationData> defaultNavDatas;
	/// <summary>
	/// Set once a path is built; it turns into IsNavigationActive only when a screen matching the
	/// current path node opens.
	/// </summary>
	private bool IsNavigationActivating;
	private ScreenGraph mainScreenGraph;
	/// <summary>
	/// Prefix for every PlayerPrefs key written or read here.
	/// </summary>
	private const string localNavPref = "NQM_";
	
	/// <summary>
	/// The default navigation wins while it is set; clearing it lets the quest navigation take over
	/// again.
	/// </summary>
	private NavigationData CurrentNavigationData
	{
		get
		{
			if (currentDefaultNavData != null)
			{
				return currentDefaultNavData;
			}
			
			return currentQuestNavData;
		}
	}
	
	private ScreenGraphNode CurrentNavigationDataNode
	{
		get
		{
			if (CurrentNavigationData == null || CurrentNavigationData.CurrentPathNode == null)
			{
				return null;
			}
			
			return CurrentNavigationData.CurrentPathNode;
		}
	}
	
	public Dictionary<QuestAction, NavigationData> DefaultNavDatas
	{
		get
		{
			// Built once, so each action keeps one shared NavigationData whose questItems are
			// overwritten on every activation.
			if (defaultNavDatas == null)
			{
				defaultNavDatas = new Dictionary<QuestAction, NavigationData>();
				defaultNavDatas.Add(QuestAction.RecruitFigher, new NavigationData(MMAScreen_Type.Roster_PointsDistribution, QuestAction.RecruitFigher, null));
				defaultNavDatas.Add(QuestAction.RecruitTrainer, new NavigationData(MMAScreen_Type.Shop_Item_StaffInfo, QuestAction.RecruitTrainer, null));
				defaultNavDatas.Add(QuestAction.BuyItem, new NavigationData(MMAScreen_Type.Shop_Item_EquipmentInfo, QuestAction.BuyItem, null));
				defaultNavDatas.Add(QuestAction.PlaceItem, new NavigationData(MMAScreen_Type.Design_Inventory, QuestAction.PlaceItem, null));
				defaultNavDatas.Add(QuestAction.TrainFighter, new NavigationData(MMAScreen_Type.Training_TrainingScreen, QuestAction.TrainFighter, null));
			}
			return defaultNavDatas;
		}
	}
	
	public bool IsNavigationActive { get; private set; }

	public ScreenGraph MainScreenGraph
	{
		get
		{
			if (mainScreenGraph == null)
			{
				BuildMainScreenGraph();
			}
			return mainScreenGraph;
		}
	}
	
	private void BuildMainScreenGraph()
	{
		mainScreenGraph = new ScreenGraph(MMAScreen_Type.Main);
		// The six top-level screens take a matching array of six zeros. The deeper branches are
		// attached only when this call returns true.
		if (mainScreenGraph.RootScreenNode.AddLinkedScreenNodes(
			new MMAScreen_Type[]
			{
				MMAScreen_Type.Design_Inventory, 
				MMAScreen_Type.Shop_IndexFirst, 
				MMAScreen_Type.Fight_IndexFirst, 
				MMAScreen_Type.Roster_Index, 
				MMAScreen_Type.Training_TrainingScreen, 
				MMAScreen_Type.Manager_Index
			},new int[6]))
		{
			ScreenGraphNode shopGraph = mainScreenGraph.RootScreenNode.GetNextNode(MMAScreen_Type.Shop_IndexFirst);
			// Each chained call links onto the node returned by the previous one, giving the
			// Shop_IndexFirst branches toward the equipment and staff info screens.
			shopGraph.AddLinkedScreenNode(MMAScreen_Type.Shop_EquipmentCategories, 0)
				.AddLinkedScreenNode(MMAScreen_Type.Shop_Equipments, 0)
				.AddLinkedScreenNode(MMAScreen_Type.Shop_Item_EquipmentInfo, 0);
			shopGraph.AddLinkedScreenNode(MMAScreen_Type.Shop_TrainerCategories, 0)
				.AddLinkedScreenNode(MMAScreen_Type.Shop_Trainers, 0)
				.AddLinkedScreenNode(MMAScreen_Type.Shop_Item_StaffInfo, 0);
			ScreenGraphNode roosterGraph = mainScreenGraph.RootScreenNode.GetNextNode(MMAScreen_Type.Roster_Index);
			roosterGraph.AddLinkedScreenNode(MMAScreen_Type.Roster_Recruit, 0)
				.AddLinkedScreenNode(MMAScreen_Type.Roster_PointsDistribution, 0);
			ScreenGraphNode managerGraph = mainScreenGraph.RootScreenNode.GetNextNode(MMAScreen_Type.Manager_Index);
			managerGraph.AddLinkedScreenNode(MMAScreen_Type.Manager_Achievements, 0);
		}
	}
	
	public bool CurrentNavCompleted { get; private set; }
	
	#region Navigation builders
	/// <summary>
	/// Only actions with a DefaultNavDatas entry work; any other logs an error and returns null.
	/// The immediate ShowNavigation call acts only if IsNavigationActive is already true from an
	/// earlier navigation.
	/// </summary>
	public NavigationData ActivateDefaultNavigation(MMAScreen currentScreen, QuestAction questAction, short[] ids)
	{
		if (DefaultNavDatas.ContainsKey(questAction))
		{
			DefaultNavDatas[questAction].questItems = ids;
			currentDefaultNavData = DefaultNavDatas[questAction];
			ActivateNavigation(DefaultNavDatas[questAction]);
			ShowNavigation(currentScreen);
			return DefaultNavDatas[questAction];
		}
		
		Obravel.Logger.Log.e("[NavigationQuestsManager] Can't activate default navigation, didn't find in dictionary - " + questAction);
		
		return null;
	}
	
	public void ActivateQuestNavigation(
		short screenDestingationType,
		QuestAction navAction,
		short[] itemIDS
		)
	{
		// The destination arrives as a short and is cast to the screen enum. The hint appears
		// later, when ScreenOpened sees the first path screen.
		NavigationData navData = new NavigationData(
			(MMAScreen_Type) screenDestingationType,
			navAction,
			itemIDS
		)
			;
		
		// Assigned before the path check, so a too-short route still leaves this data current
		// while navigation stays inactive.
		currentQuestNavData = navData;
		ActivateNavigation(navData);
	}
	
	private void ActivateNavigation(NavigationData navData)
	{
		ScreenGraphNode[] screenGraphNodes = MainScreenGraph.GetPathFromRootNode(navData.screenDestinationType).ToArray();
		// A path with fewer than two nodes gives no next screen to point at.
		if (screenGraphNodes.Length < 2)
		{
			Obravel.Logger.Log.e("[NavigationQuestsManager] Navigation route is too small");
			IsNavigationActive = false;
			return;
		}

		navData.SetScreenChains(screenGraphNodes);

		IsNavigationActivating = true;
		CurrentNavCompleted = false;
	}
	#endregion

	private void OnEnable()
	{
		Singleton<ScreensManager>.Instance.OnScreenOpened += ScreenOpened;
		Singleton<ScreensManager>.Instance.OnScreenClosed += ScreenClosed;
	}

	private void OnDisable()
	{
		// Checks for a missing ScreensManager before unsubscribing.
		if (Singleton<ScreensManager>.Instance != null)
		{
			Singleton<ScreensManager>.Instance.OnScreenOpened -= ScreenOpened;
			Singleton<ScreensManager>.Instance.OnScreenClosed -= ScreenClosed;
		}
	}

	private void Awake()
	{
	}
	
	public void ScreenOpened(MMAScreen theScreen)
	{
		if (IsNavigationActivating && CurrentNavigationDataNode != null && CurrentNavigationData.CurrentPathNode.screenType == theScreen.ScreenType)
		{
			IsNavigationActive = true;
			IsNavigationActivating = false;
		}
		
		// Runs for every opened screen, not only while activating.
		ShowNavigation(theScreen);
	}
	
	public void ScreenClosed(MMAScreen theScreen)
	{
		HideNavigations(theScreen);
	}

	public void ShowNavigation(MMAScreen theScreen)
	{
		if (!IsNavigationActive || CurrentNavigationDataNode == null)
		{ return; }
		
		// drop chain, if we changed screen and didn't finish previous navigation
		if (CurrentNavigationData.CurrentPathNode.screenType != theScreen.ScreenType)
		{
			DropNavigations();
		}
		
		// Checked again because DropNavigations may have reset the chain to its first node or
		// cleared the navigation data entirely.
		if (CurrentNavigationDataNode != null && CurrentNavigationData.CurrentPathNode.screenType == theScreen.ScreenType)
		{
			// NotDefined marks the last node of the path, where the screen itself is the target.
			MMAScreen_Type nextScreenType = MMAScreen_Type.NotDefined;
			if (CurrentNavigationData.NextPathNode != null)
			{
				nextScreenType = CurrentNavigationData.NextPathNode.screenType;
			}
			
			theScreen.ShowNavigation(
				nextScreenType,
				CurrentNavigationData.navAction,
				CurrentNavigationData.questItems
				,true);
		}

		
	}
	
	public void HideNavigations(MMAScreen theScreen)
	{
		if (!IsNavigationActive || CurrentNavigationDataNode == null)
		{ return; }

		// Closing a screen that was not showing a hint abandons the chain.
		if (!theScreen.ShowingNavigation)
		{
			DropNavigations();
			return;
		}
		
		if (!theScreen.CheckNavigationLegit())
		{
			DropNavigations();
		}

		// finish current node, move to next node
		if (CurrentNavigationDataNode != null && CurrentNavigationData.CurrentPathNode.screenType == theScreen.ScreenType)
		{
			CurrentNavigationData.MoveToNextChain();
			
			if (!theScreen.IsNavCompleted && CurrentNavigationDataNode == null)
			{
				DropNavigations();
			}
		}
		else if (CurrentNavigationData != null)
		{
			DropNavigations();
		}
		
		theScreen.HideNavigations(false);
	}
	
	public void DropNavigations(bool deactivate = false)
	{
		// Deactivation is forced whenever no running one-time quest matches the current navigation
		// action.
		if (!CheckIfCurrentQuestActive())
		{ deactivate = true; }
		
		Singleton<ScreensManager>.Instance.HideNavigations();
		// Returns the chain to its first node whether or not it is deactivated.
		CurrentNavigationData.DropOnFirstChain();
		CurrentNavCompleted = false;
		IsNavigationActivating = false;
		if (deactivate)
		{
			// Deactivating a default navigation only clears it, so an underlying quest navigation
			// stays active.
			if (currentDefaultNavData == null)
			{
				currentQuestNavData = null;
				IsNavigationActive = false;
			}
			else
			{ currentDefaultNavData = null; }
		}
	}
	
	private bool CheckIfCurrentQuestActive()
	{
		// True only for a quest with status 1 whose grid entry exists, is OneTime and has the same
		// action as the current navigation.
		return AchievementManager.Instance.UserQuests.Exists(delegate (UserQuestDTO uq)
			{
				if (uq.QuestStatus != 1)
				{ return false; }
				
				QuestGSI quests = Storage.GetGrid<QuestGSI>();
				if (!quests.Keys.Contains(uq.StorageQuestId))
				{ return false; }

				QuestGRSI questItem = quests.Get(uq.StorageQuestId);
				if (questItem.Type != QuestType.OneTime)
				{ return false; }

				return (questItem.Action == CurrentNavigationData.navAction);
			}
		);
	}
	
	#region Navigation save
	private string GetSaveHash(MMAScreen theScreen)
	{
		// A null screen gives an empty key.
		if (theScreen == null)
		{ return string.Empty; }
		
		return localNavPref + theScreen.GetNavigationSaveHash();
	}
	
	private string GetSaveHash(MMAScreen_Type screenType, QuestAction questAction)
	{
		// The enum name and the action concatenate, for example Design_Inventory with PlaceItem
		// gives "NQM_Design_InventoryPlaceItem".
		return localNavPref + screenType.ToString() + questAction;
	}
	
	public bool GetLocalCompleted(MMAScreen_Type screenType, QuestAction questAction)
	{
		// A missing key reads as -1, so only a stored 1 counts as completed.
		return (PlayerPrefs.GetInt(GetSaveHash(screenType, questAction), -1) == 1);
	}
	
	public void MarkCompleted(MMAScreen theScreen, bool localSave = false)
	{
		// Only the screen at the current path node, while it shows a hint, can complete the
		// navigation.
		if (theScreen != null && IsNavigationActive && theScreen.ShowingNavigation
			&& CurrentNavigationData.CurrentPathNode.screenType == theScreen.ScreenType)
		{
			if (localSave)
			{
				PlayerPrefs.SetInt(GetSaveHash(theScreen), 1);
				PlayerPrefs.Save();
			}
			// CurrentNavCompleted is set after the drop because DropNavigations resets it to
			// false.
			DropNavigations(true);
			CurrentNavCompleted = true;
		}
	}
	#endregion
}
