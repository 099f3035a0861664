using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Helper;
using UnityEngine;

// The gym's main screen: top navigation with the user's currencies, members info, item interface and overlays queue.
public class MainScreen : MMAScreen
{
	public enum OverlayType
	{
		SKILLCHANGE,
		ACHIEVEMENTS,
		NEWS
	}

	[SerializeField]
	private UILabel goldLabel;
	[SerializeField]
	private UILabel tokenLabel;
	[SerializeField]
	private UILabel popularityLabel;
	[SerializeField]
	private UILabel membersLabel;
	[SerializeField]
	private UILabel gymNameLabel;
	[SerializeField]
	private UILabel rosterLabel;
	[SerializeField]
	private MemberInfo memberInfoPopup;
	[SerializeField]
	private EquipmentInterface itemInterface;
	[SerializeField]
	private MainScreenCurrency goldCurrency;
	[SerializeField]
	private MainScreenCurrency popularityCurrency;
	[SerializeField]
	private MainScreenButton rosterButton;
	[SerializeField]
	private MainScreenButton fightButton;
	[SerializeField]
	private MainScreenButton shopButton;
	[SerializeField]
	private MainScreenButton socialButton;
	[SerializeField]
	private MainScreenButton managerButton;
	[SerializeField]
	private UIWidget designButton;
	[SerializeField]
	private UIWidget trainingButton;
	[SerializeField]
	private UIWidget settingsButton;
	[SerializeField]
	private UIWidget membersButton;
	[SerializeField]
	private GameObject newsPopupPrefab;

	public bool onTapTutorial;

	/// <summary>
	/// Overlays wait here in arrival order. currentOverlay is null while none is showing.
	/// </summary>
	private Queue<KeyValuePair<OverlayType, Action>> overlays = new Queue<KeyValuePair<OverlayType, Action>>();
	private OverlayType? currentOverlay;
	private TutorialHighlight tutorialHighlight;
	private Action tutorialTapAction;
	private UIWidget tutorialTapWidget;

	#region Properties
	public MemberInfo MemberInfoPopup { get { return memberInfoPopup; } }
	public EquipmentInterface ItemInterface { get { return itemInterface; } }
	#endregion Properties

	public override void Init()
	{
		base.Init();
		// Starts hidden. The members button toggles it.
		memberInfoPopup.SetActiveState(false);
		// The hub's links, as NavigationQuestsManager's screen graph names them from the main screen
		AddButton(rosterButton, OnRosterButton, MMAScreen_Type.Roster_Index);
		AddButton(fightButton, () => OpenHubScreen(MMAScreen_Type.Fight_IndexFirst), MMAScreen_Type.Fight_IndexFirst);
		AddButton(shopButton, () => OpenHubScreen(MMAScreen_Type.Shop_IndexFirst), MMAScreen_Type.Shop_IndexFirst);
		AddButton(managerButton, () => OpenHubScreen(MMAScreen_Type.Manager_Index), MMAScreen_Type.Manager_Index);
		AddButton(designButton, OnDesignButton, MMAScreen_Type.Design_Inventory);
		AddButton(trainingButton, OnTrainingButton, MMAScreen_Type.Training_TrainingScreen);
		// NotDefined adds no NavigationScreenElement, so these three buttons stay out of the
		// navigation graph.
		AddButton(socialButton, () => OpenHubScreen(MMAScreen_Type.Social_Index), MMAScreen_Type.NotDefined);
		AddButton(settingsButton, () => OpenHubScreen(MMAScreen_Type.Settings_Settings), MMAScreen_Type.NotDefined);
		AddButton(membersButton, OnMembersButton, MMAScreen_Type.NotDefined);
	}

	/// <summary>
	/// Paired with OnDisable. The user handler is added only when a user exists at enable time.
	/// OnDisable also tolerates singletons that are already gone.
	/// </summary>
	private void OnEnable()
	{
		if (AccountState.User != null)
			AccountState.User.UpdateCurrencyItemsNotifier += UpdateTopNavData;
		Singleton<GoldStashManager>.Instance.UpdateCurrencyItemsNotifier += UpdateTopNavData;
		Singleton<GymManager>.Instance.Gym.OnFighterUpdated += UpdateTopNavData;
		Singleton<NotificationManager>.Instance.OnGotNotifications += ShowNotifications;
	}

	private void OnDisable()
	{
		if (AccountState.User != null)
			AccountState.User.UpdateCurrencyItemsNotifier -= UpdateTopNavData;
		if (Singleton<GoldStashManager>.Instance != null)
			Singleton<GoldStashManager>.Instance.UpdateCurrencyItemsNotifier -= UpdateTopNavData;
		if (Singleton<GymManager>.Instance != null)
			Singleton<GymManager>.Instance.Gym.OnFighterUpdated -= UpdateTopNavData;
		if (Singleton<NotificationManager>.Instance != null)
			Singleton<NotificationManager>.Instance.OnGotNotifications -= ShowNotifications;
	}

	public override void RefreshScreen()
	{
		base.RefreshScreen();
		ShowGym();
		UpdateTopNavData();
		UpdateTrainingElements();
		// The badges change when OnGotNotifications fires ShowNotifications, not here.
		Singleton<NotificationManager>.Instance.RefreshNotifications();
		ShowNews();
	}

	public void UpdateTopNavData()
	{
		if (AccountState.User == null)
			return;

		goldLabel.text = Util.BigNumberCommas(AccountState.User.Gold.Count);
		tokenLabel.text = Util.BigNumberCommas(AccountState.User.Tokens.Count);
		// The shown popularity adds FakePopularity to the real count.
		popularityLabel.text = Util.BigNumberCommas(AccountState.User.Popularity.Count + AccountState.User.FakePopularity);
		membersLabel.text = AccountState.User.Members.Count.ToString();
		gymNameLabel.text = AccountState.User.GymName;

		Gym gym = Singleton<GymManager>.Instance.Gym;
		// For example "3/5": owned fighters over the current gym type's roster cap.
		rosterLabel.text = string.Format("{0}/{1}", gym.OwnedFighters.Count(), gym.CurrentGymTypeGRSI.MaxRoster);
		memberInfoPopup.UpdateInfo();
	}

	#region Buttons
	/// <summary>
	/// The button must carry a UIEventTrigger.
	/// </summary>
	private void AddButton(Component button, EventDelegate.Callback onClick, MMAScreen_Type navigateTo)
	{
		EventDelegate.Add(button.GetComponent<UIEventTrigger>().onClick, onClick);
		if (navigateTo != MMAScreen_Type.NotDefined)
			button.gameObject.AddComponent<NavigationScreenElement>().SetScreenNavigateTo(navigateTo);
	}

	// A tutorial tap on the same button runs the tutorial's own action instead.
	private void OnRosterButton()
	{
		// Init added this handler before OnTutorialTap, so it runs first and still sees the
		// pending action. OnTutorialTap then clears it. Meanwhile every hub button is blocked, not
		// only the highlighted one.
		if (tutorialTapAction != null)
			return;
		mmaManager.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
		NavigationBundlesHelper.OpenRosterBundleScreens();
	}

	// A screen under the title panel, whose title the screen sets itself
	private void OpenHubScreen(MMAScreen_Type screenType)
	{
		if (tutorialTapAction != null)
			return;
		mmaManager.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
		mmaManager.OpenNewBundleScreen(screenType);
	}

	// Design mode has its own save and cancel buttons, no title panel
	private void OnDesignButton()
	{
		if (tutorialTapAction != null)
			return;
		mmaManager.OpenNewBundleScreen(MMAScreen_Type.Design_Inventory);
	}

	private void OnTrainingButton()
	{
		if (tutorialTapAction != null)
			return;
		// Init comes before Open so the screen opens on the fighter tab. The title panel keeps the
		// currencies but shows no title text.
		var trainingScreen = (TrainingFighterScreen)mmaManager.OpenNewBundleScreen(MMAScreen_Type.Training_TrainingScreen, false, false, true);
		trainingScreen.Init(TrainingTabsEnum.FIGHTER, null);
		trainingScreen.Open(false);
		var title = (TitleWithCross)mmaManager.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
		title.SetCurrencyState(true);
		title.SetNoTitleMode();
	}

	private void OnMembersButton()
	{
		if (tutorialTapAction != null)
			return;
		memberInfoPopup.SwitchActive();
	}
	#endregion Buttons

	public void UpdateTrainingElements()
	{
		if (Singleton<TrainingHelper>.Instance != null && Singleton<GymDesignManager>.Instance != null && Singleton<GymDesignManager>.Instance.CurrentGym != null)
			ScreenElementsManager.RefreshTrainings(Singleton<TrainingHelper>.Instance.GetTrainingsCache(TrainingComponent.ITEM));
	}

	// New content badges of the buttons, fed by NotificationManager
	private void ShowNotifications(Dictionary<NotificationTypes, int> notifications)
	{
		ShowNewContent(rosterButton, notifications, NotificationTypes.ROSTER);
		ShowNewContent(fightButton, notifications, NotificationTypes.FIGHT);
		ShowNewContent(shopButton, notifications, NotificationTypes.SHOP);
		ShowNewContent(socialButton, notifications, NotificationTypes.FRIENDS, NotificationTypes.CHAT, NotificationTypes.NEWS);
		ShowNewContent(managerButton, notifications, NotificationTypes.ACHIEVEMENTS);
	}

	private static void ShowNewContent(MainScreenButton button, Dictionary<NotificationTypes, int> notifications, params NotificationTypes[] types)
	{
		// Missing types count as 0. For example, FRIENDS 2, CHAT 1 and no NEWS give 3. A zero sum
		// leaves the badge untouched, so nothing is cleared here.
		int amount = types.Sum(type => notifications.ContainsKey(type) ? notifications[type] : 0);
		if (amount > 0)
			button.DisplayNewContent(amount);
	}

	public void CurrencyCollectFX(CollectType type)
	{
		(type == CollectType.POPULARITY ? popularityCurrency : goldCurrency).Animate();

		UpdateTopNavData();
	}

	#region Overlays
	// Shows the overlay now if none is showing, else after the ones before it finish
	public void QueueOverlay(KeyValuePair<OverlayType, Action> overlay)
	{
		overlays.Enqueue(overlay);
		// Enqueued first, so when idle ShowNextOverlay dequeues this same overlay.
		if (currentOverlay == null)
			ShowNextOverlay();
	}

	public void OverlayFinished(OverlayType type)
	{
		// A finish for a type that isn't showing is ignored. A repeated call therefore doesn't
		// skip queued overlays.
		if (currentOverlay == type)
		{
			currentOverlay = null;
			ShowNextOverlay();
		}
	}

	// The newest important community news the user hasn't seen; its popup marks it seen
	private void ShowNews()
	{
		CommunityNewsItem news = Singleton<NewsManager>.Instance.AnythingForPopup();
		// At most one news overlay is showing or queued. The popup gets the news item captured
		// now, not a later one.
		if (news == null || currentOverlay == OverlayType.NEWS || overlays.Any(overlay => overlay.Key == OverlayType.NEWS))
			return;
		QueueOverlay(new KeyValuePair<OverlayType, Action>(OverlayType.NEWS,
			() => NGUITools.AddChild(mmaManager.UIRoot, newsPopupPrefab).GetComponent<NewsPopup>().Init(news)));
	}

	private void ShowNextOverlay()
	{
		if (overlays.Count == 0)
			return;

		var overlay = overlays.Dequeue();
		// Set before the action runs, so an overlay that finishes inside its own action still
		// advances the queue. A null action holds the slot until OverlayFinished.
		currentOverlay = overlay.Key;
		if (overlay.Value != null)
			overlay.Value();
	}
	#endregion Overlays

	#region Gym items
	// The gym under the main screen, as a full screen (EquipmentInterface.HideGym) left it, with its items spawned (as the game's callers
	// spawn them before they open the main screen) and its collect icons (SkillChangeScreen hides them while it shows); a tap on a placed
	// item opens its interface.
	private void ShowGym()
	{
		GymDesignManager designManager = Singleton<GymDesignManager>.Instance;
		if (designManager.CurrentGym == null)
			return;

		designManager.CurrentGym.Show();
		designManager.CameraManager.Camera.enabled = true;
		designManager.CameraManager.worldUIcam.enabled = true;
		designManager.worldUIroot.gameObject.SetActive(true);

		// During the tutorial the gym shows without items, collect icons or tap handlers.
		if (Singleton<TutorialManager>.Instance.isTutorial)
			return;
		designManager.SpawnAllGymItems();
		designManager.CurrentGym.ToggleCollectIcons(true);
		foreach (long itemId in designManager.CurrentGym.ItemsInGym)
		{
			GymItem item = Singleton<GymManager>.Instance.Gym.GetGymSceneItem(itemId);
			// Ids with no scene item are skipped.
			if (item != null)
				item.SetPressCallbacks(null, tapped => OnOpenInterface(tapped.BoughtID));
		}
	}

	public void OnOpenInterface(long boughtItemId)
	{
		itemInterface.gameObject.SetActive(true);
		itemInterface.Display(boughtItemId);
	}

	public void OnDeniedTap()
	{
		HideTutorialHighlight();
	}
	#endregion Gym items

	#region Tutorial
	public void OnActivateRoosterTutorial(Action onRoster)
	{
		// The roster button must also carry a UIWidget.
		SetTutorialTap(rosterButton.GetComponent<UIWidget>(), onRoster);
	}

	public void ActivateMembersTapTutorial(Action onMembers)
	{
		SetTutorialTap(membersButton, onMembers);
	}

	public void OnDeactivateMembersTutorial()
	{
		HideTutorialHighlight();
	}

	public void OnActivateItemTutorial()
	{
		onTapTutorial = true;
		HideTutorialHighlight();
	}

	private void SetTutorialTap(UIWidget widget, Action onTap)
	{
		HideTutorialHighlight();
		// Only one tutorial tap is pending at a time. The previous widget loses its handler before
		// the new one gets it.
		if (tutorialTapWidget != null)
			EventDelegate.Remove(tutorialTapWidget.GetComponent<UIEventTrigger>().onClick, OnTutorialTap);
		tutorialTapWidget = widget;
		tutorialTapAction = onTap;
		tutorialHighlight = ScreenElementsHelper.GetWidgetHighlight(widget);

		// The handler stays after the tap until the next SetTutorialTap. Later taps find no action
		// and only hide the highlight.
		EventDelegate.Add(widget.GetComponent<UIEventTrigger>().onClick, OnTutorialTap);
	}

	private void OnTutorialTap()
	{
		// Cleared before the call, so the action may set a new tutorial tap, and the normal
		// buttons work again.
		Action action = tutorialTapAction;
		tutorialTapAction = null;
		HideTutorialHighlight();
		if (action != null)
			action();
	}

	private void HideTutorialHighlight()
	{
		if (tutorialHighlight != null)
		{
			Destroy(tutorialHighlight.gameObject);
			tutorialHighlight = null;
		}
	}
	#endregion Tutorial
}
