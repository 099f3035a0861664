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
	private UIWidget rosterButton;
	[SerializeField]
	private UIWidget membersButton;

	public bool onTapTutorial;

	private Queue<KeyValuePair<OverlayType, Action>> overlays = new Queue<KeyValuePair<OverlayType, Action>>();
	private OverlayType? currentOverlay;
	private TutorialHighlight tutorialHighlight;
	private Action tutorialTapAction;

	#region Properties
	public MemberInfo MemberInfoPopup { get { return memberInfoPopup; } }
	public EquipmentInterface ItemInterface { get { return itemInterface; } }
	#endregion Properties

	public override void Init()
	{
		base.Init();
		memberInfoPopup.SetActiveState(false);
		EventDelegate.Add(rosterButton.GetComponent<UIEventTrigger>().onClick, OnRosterButton);
		EventDelegate.Add(membersButton.GetComponent<UIEventTrigger>().onClick, OnMembersButton);
	}

	public override void RefreshScreen()
	{
		base.RefreshScreen();
		UpdateTopNavData();
		UpdateTrainingElements();
	}

	public void UpdateTopNavData()
	{
		if (AccountState.User == null)
			return;

		goldLabel.text = Util.BigNumberCommas(AccountState.User.Gold.Count);
		tokenLabel.text = Util.BigNumberCommas(AccountState.User.Tokens.Count);
		popularityLabel.text = Util.BigNumberCommas(AccountState.User.Popularity.Count + AccountState.User.FakePopularity);
		membersLabel.text = AccountState.User.Members.Count.ToString();
		gymNameLabel.text = AccountState.User.GymName;

		Gym gym = Singleton<GymManager>.Instance.Gym;
		rosterLabel.text = string.Format("{0}/{1}", gym.OwnedFighters.Count(), gym.CurrentGymTypeGRSI.MaxRoster);
		memberInfoPopup.UpdateInfo();
	}

	#region Buttons
	// A tutorial tap on the same button runs the tutorial's own action instead.
	private void OnRosterButton()
	{
		if (tutorialTapAction != null)
			return;
		mmaManager.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
		NavigationBundlesHelper.OpenRosterBundleScreens();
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
		if (currentOverlay == null)
			ShowNextOverlay();
	}

	public void OverlayFinished(OverlayType type)
	{
		if (currentOverlay == type)
		{
			currentOverlay = null;
			ShowNextOverlay();
		}
	}

	private void ShowNextOverlay()
	{
		if (overlays.Count == 0)
			return;

		var overlay = overlays.Dequeue();
		currentOverlay = overlay.Key;
		if (overlay.Value != null)
			overlay.Value();
	}
	#endregion Overlays

	#region Gym items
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
		SetTutorialTap(rosterButton, onRoster);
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
		tutorialTapAction = onTap;
		tutorialHighlight = ScreenElementsHelper.GetWidgetHighlight(widget);

		EventDelegate.Add(widget.GetComponent<UIEventTrigger>().onClick, OnTutorialTap);
	}

	private void OnTutorialTap()
	{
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
