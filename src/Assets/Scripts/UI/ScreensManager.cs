/*
 * Keeps a stack of screen bundles and a separate stack of navigation panels for the UI. Opening
 * screens loads one shared bundle prefab from Resources, parents it under the scene object named
 * "UI Root", relays its open and close events through this manager's events, and pushes it;
 * closing pops bundles from the top. Touch input from a TouchInput component on the UI root goes
 * to the top bundle only. Navigation panels are loaded by enum name and stacked with rising depth.
 * Opening the main screen may first load the gym scene and then asks the current gym to show it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreensManager : Singleton<ScreensManager>
{
	private const string UIRootName = "UI Root";
	private const string ResourceNavigationsPrefix = "GUI/NavigationPanel/";
	private const string BundleScreensPath = "GUI/Screens/ScreensBundle";

	public List<System.Action> currentScreenChaged = new List<System.Action>();
	/// <summary>
	/// The top of each stack is the current panel or bundle.
	/// </summary>
	private Stack<NavigationPanel> navigationPanels = new Stack<NavigationPanel>();
	private Stack<MMABundleScreens> screensStack = new Stack<MMABundleScreens>();

	#region Events
	public event MMAScreen.ScreenDelegate OnScreenClosed;
	public event MMAScreen.ScreenDelegate OnScreenOpened;
	#endregion Events

	#region Properties

	private TouchInput touchInput = null;
	public TouchInput TouchInput
	{
		get
		{
			if (touchInput == null)
			{
				// Lazily found on the UI root, or added there if absent. The UIRoot getter on this
				// line fills the uiRoot field that the next line relies on.
				touchInput = UIRoot.GetComponent<TouchInput>();
				if (touchInput == null)
					touchInput = uiRoot.AddComponent<TouchInput>();
			}
			return touchInput;
		}
	}

	public MMAScreen CurrentScreen
	{
		get
		{
			if (screensStack.Count > 0)
			{
				// Null when no bundle is open; otherwise it is whatever the top bundle reports as
				// current.
				return screensStack.Peek().CurrentScreen;
			}

			return null;
		}
	}

	public NavigationPanel CurrentNavigationPanel
	{
		get
		{
			if (navigationPanels.Count > 0)
			{
				return navigationPanels.Peek();
			}
			return null;
		}
	}

	public TitleWithCross CurrentTitleWithCross
	{
		get
		{
			// A direct cast, so it throws if the top panel is another NavigationPanel type; a null
			// panel comes back as null.
			return (TitleWithCross)CurrentNavigationPanel;
		}
	}

	private GameObject uiRoot = null;
	public GameObject UIRoot
	{
		get
		{
			// Cached after the first lookup. GameObject.Find only sees active objects, and a
			// destroyed root compares equal to null, so the search runs again.
			if (uiRoot == null)
				uiRoot = GameObject.Find(UIRootName);

			return uiRoot;
		}
	}

	#endregion Properties

	#region MonoBehaviour Methods

	private void Start()
	{
		// Touch handlers are hooked once, and DontDestroyOnLoad keeps the manager and these
		// subscriptions across scene loads.
		Singleton<ScreensManager>.Instance.TouchInput.OnTouchBegin += OnTouchBegin;
		Singleton<ScreensManager>.Instance.TouchInput.OnTouchMove += OnTouchMove;
		Singleton<ScreensManager>.Instance.TouchInput.OnTouchEnd += OnTouchEnd;
		DontDestroyOnLoad(gameObject);
	}
	#endregion MonoBehaviour Methods

	#region Public Methods

	public void OnTouchMove(Vector2 position)
	{
		// Touches are dropped while no bundle is open.
		if (screensStack.Count > 0)
			screensStack.Peek().OnTouchMove(position);
	}

	public void OnTouchBegin(Vector2 position)
	{
		if (screensStack.Count > 0)
			screensStack.Peek().OnTouchBegin(position);
	}

	public void OnTouchEnd(Vector2 position)
	{
		if (screensStack.Count > 0)
			screensStack.Peek().OnTouchEnd(position);
	}

	public GridVector GetUISizes()
	{
		// Width comes from manualWidth while height comes from activeHeight.
		return new GridVector(UIRoot.GetComponent<UIRoot>().manualWidth, UIRoot.GetComponent<UIRoot>().activeHeight);
	}

	/// <summary>
	/// Adds a child game object to the root game object
	/// </summary>
	/// <param name="objPrefab"></param>
	/// <param name="parent"></param>
	public static GameObject AddUIObjectScaled(GameObject objPrefab, GameObject parent = null)
	{
		// With no parent given, objects go under the UI root.
		if (parent == null)
			parent = Singleton<ScreensManager>.Instance.UIRoot;

		GameObject screen = NGUITools.AddChild(parent, objPrefab);

		return screen;
	}

	private MMABundleScreens LoadNewBundle(string bundleName, bool _bg)
	{
		// Every bundle comes from the same prefab; only the name and background flag passed to
		// Init differ.
		var bundle = Resources.Load<GameObject>(BundleScreensPath);
		var newBundleGo = AddUIObjectScaled(bundle.gameObject);
		var bundleScreens = newBundleGo.GetComponent<MMABundleScreens>();
		bundleScreens.Init(bundleName, _bg);
		return bundleScreens;
	}

	public MMAScreen OpenNextScreen(MMAScreen_Type screenType, bool shouldOpen = true, bool shouldAnimate = true)
	{
		// With an empty stack a fresh bundle is opened, always animated, whatever shouldAnimate
		// says.
		if (screensStack.Count == 0)
			return OpenNewBundleScreen(screenType, shouldOpen, true);

		// Only succeeds when the top bundle's current screen already has the requested type; any
		// other type logs an error and returns null.
		if (CurrentScreen.ScreenType == screenType)
		{
			if (shouldOpen)
				CurrentScreen.Open(shouldAnimate: shouldAnimate);
			return CurrentScreen;
		}
		else
		{
			Obravel.Logger.Log.e("[ScreensManager] Can't find next screen - {0}", screenType);
		}

		return null;
	}

	/// <summary>
	/// Opens a new bundle Screen without seeking for at least one existing screen in the current bundle.
	/// </summary>
	/// <param name="screenType">Screen type to open</param>
	/// <param name="shouldOpen">Calls the Open method if true</param>
	/// <returns>The screen itself</returns>
	public MMAScreen OpenNewBundleScreen(MMAScreen_Type screenType, bool shouldOpen = true, bool shouldAnimate = true, bool closePrevious = true, bool _bg = true)
	{
		return OpenNewBundleScreens(new MMAScreen_Type[] { screenType }, shouldOpen, shouldAnimate, closePrevious, _bg: _bg);
	}

	/// <summary>
	/// Opens a new bundle with the screens type given
	/// </summary>
	/// <param name="screenTypes">Screen types to open</param>
	/// <param name="shouldOpen">Calls the Open method if true</param>
	/// <param name="closePrevious">Closes the current bundle</param>
	/// <param name="initAllScreens">Instantiates all screens of the bundle</param>
	/// <param name="initCallback">Callback when a screen has been initialized</param>
	public MMAScreen OpenNewBundleScreens(MMAScreen_Type[] screenTypes, bool shouldOpen = true, bool shouldAnimate = true, bool closePrevious = true, bool initAllScreens = false, System.Action<MMAScreen> initCallback = null, bool _bg = true)
	{
		// The previous bundle's screens are closed but the bundle stays on the stack, so it can be
		// returned to later.
		if (closePrevious && screensStack.Count > 0)
		{
			screensStack.Peek().CloseAllScreens(false);
		}
		// The bundle is named after the first type, e.g. a type X gives "X_Bundle"; an empty array
		// throws here.
		MMABundleScreens bundle = LoadNewBundle(screenTypes[0] + "_Bundle", _bg);
		// Events are wired before the screens are added, so screens opened inside AddBundleScreens
		// already reach this manager's listeners.
		AddEvents(bundle);
		screensStack.Push(bundle);
		MMAScreen screen = null;
		screen = screensStack.Peek().AddBundleScreens(screenTypes, shouldOpen, shouldAnimate, initAllScreens, initCallback);

		return screen;
	}

	private void AddEvents(MMABundleScreens newBundle)
	{
		// The null checks are needed because the manager's events may have no subscribers.
		newBundle.OnScreenOpened += screen => { if (OnScreenOpened != null) OnScreenOpened(screen); };
		newBundle.OnScreenClosed += screen => { if (OnScreenClosed != null) OnScreenClosed(screen); };
	}

	/// <summary>
	/// Closes all screens except the last one if said parameter is set to true
	/// </summary>
	/// <param name="lastStays">If true, the oldest scene will stay alive in the stack.</param>
	public void CloseAllScreens(bool lastStays = false, bool closeNavigationPanels = true)
	{
		// With lastStays, the bottom bundle is kept: three open bundles lead to two closes and one
		// remains.
		int screens = lastStays ? 1 : 0;
		while (screensStack.Count > screens)
		{
			CloseCurrentBundleScreens();
		}
		if (closeNavigationPanels)
			CloseAllNavigationPanels();
	}

	/// <summary>
	/// Destroys all the bundle screens and removes them from the stack
	/// </summary>
	public void CloseCurrentBundleScreens()
	{
		if (screensStack.Count > 0)
		{
            MMABundleScreens bundleScreen = screensStack.Peek();
            if (bundleScreen != null)
            {
                bundleScreen.CloseOnReturn(true);
            }

            // The pop happens even when the stacked entry is null.
            screensStack.Pop();
		}
	}

	public NavigationPanel OpenNewNavigationPanel(MMANavigationPanel_Type navPanel, bool closePrevious = false, bool shouldDestroy = false)
	{
		if (closePrevious)
		{
			// When shouldDestroy is false, the closed panel stays on the stack beneath the new
			// one.
			CloseCurrentNavigationPanel(shouldDestroy: shouldDestroy);
		}
		var navPanelGo = Resources.Load<GameObject>(ResourceNavigationsPrefix + navPanel.ToString());

		var newNavigationGameObject = AddUIObjectScaled(navPanelGo);
		var newNavigationPanel = newNavigationGameObject.GetComponent<NavigationPanel>();
		newNavigationPanel.NavigationType = navPanel;
		navigationPanels.Push(newNavigationPanel);
		// Depth is 1000 plus the count after the push, so the first panel gets 1001 and the second
		// 1002, keeping newer panels above older ones.
		newNavigationPanel.SetDepth(1000 + navigationPanels.Count);

		newNavigationPanel.Open();

		return newNavigationPanel;
	}

	public NavigationPanel GetNavigationPanel(MMANavigationPanel_Type navPanelType)
	{
		// Stack enumeration runs from top to bottom, so the most recently pushed match is
		// returned.
		foreach (var nav in navigationPanels)
		{
			if (nav.NavigationType == navPanelType)
				return nav;
		}

		return null;
	}

	public TitleWithCross GetCurrentTitleWithCross()
	{
		return (TitleWithCross)GetNavigationPanel(MMANavigationPanel_Type.TitleWithCross);

	}

	/// <summary>
	/// Opens the Current Navigation Panel, ignoring its state
	/// </summary>
	public void OpenCurrentNavigationPanel()
	{
		if (CurrentNavigationPanel == null)
		{
			Obravel.Logger.Log.w("[ScreensManager] The current navigation panel is null, can't open it");
			return;
		}
		CurrentNavigationPanel.Open();
	}

	/// <param name="shouldDestroy">If true, the window is destroyed after closing</param>
	public void CloseCurrentNavigationPanel(bool shouldDestroy, bool openPrevious = false)
	{
		if (CurrentNavigationPanel == null)
		{
			Obravel.Logger.Log.w("[ScreensManager] The current navigation panel is null, can't close it");
			return;
		}

		var panel = CurrentNavigationPanel;
		// The panel is popped only when it is destroyed; a hidden panel stays on top, so
		// openPrevious reopens that same panel rather than the one below.
		if (shouldDestroy)
		{
			if(navigationPanels.Count > 0)
				navigationPanels.Pop();
		}
		if (panel != null)
			panel.Close(shouldDestroy);

		if (openPrevious)
			OpenCurrentNavigationPanel();
	}

	/// <summary>
	/// Closes and destroys all the navigation panels and removes them from the Stack
	/// </summary>
	public void CloseAllNavigationPanels()
	{
		// Each panel is closed with destroy set, then popped.
		while (navigationPanels.Count > 0)
		{
			var panel = CurrentNavigationPanel;
			if (panel != null)
				panel.Close(true);

			navigationPanels.Pop();
		}
	}
	#endregion Public Methods

	/// <summary>
	/// Peeks to the last menu screen and closes the current one
	/// </summary>
	public bool OpenPreviousBundleScreen(bool removeCurrent = true)
	{
		if (screensStack.Count == 0)
			return false;

		// When removeCurrent is false, the bundle stays on top and ReturnTo is then called on that
		// same bundle.
		screensStack.Peek().CloseOnReturn(removeCurrent);

		if (removeCurrent)
			screensStack.Pop();

		if(screensStack.Count > 0)
			screensStack.Peek().ReturnTo();

		// False is returned only when no bundle was open.
		return true;
	}

	/// <summary>
	/// Returns the previous screen on the stack
	/// </summary>
	/// <returns></returns>
	public MMABundleScreens PrevBundleScreens()
	{
		if (screensStack.Count > 1)
		{
			// Pop, peek and push reads the second entry while leaving the stack unchanged; fewer
			// than two bundles gives null.
			MMABundleScreens tmp = screensStack.Pop();
			MMABundleScreens prev = screensStack.Peek();
			screensStack.Push(tmp);
			return prev;
		}

		return null;
	}

	public void OpenMainScreen(System.Action<bool> callback = null, bool closePrevious = true)
	{
		// Closing here clears both the bundle stack and all navigation panels.
		if (closePrevious)
			CloseAllScreens(false, true);

		// Already in "GymScene" means no load is needed; otherwise the gym scene for the player's
		// current gym type is loaded first, and the work continues in its completion callback.
		if (SceneManagerHelper.ActiveSceneName.Equals("GymScene"))
			OnGymSceneLoaded(callback);
		else
			Singleton<LoadingManager>.Instance.LoadGymScene(Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType, () => OnGymSceneLoaded(callback));
	}

	private void OnGymSceneLoaded(System.Action<bool> callback)
	{
		// The callback gets true before the gym items are spawned, and false when there is no
		// current gym.
		if (Singleton<GymDesignManager>.Instance.CurrentGym != null)
		{
			Singleton<GymDesignManager>.Instance.CurrentGym.OpenMainScreen();

			if (callback != null)
				callback(true);

			Singleton<GymDesignManager>.Instance.SpawnAllGymItems();
		}
		else if (callback != null)
		{
			callback(false);
		}
	}

	public void NotifyMainScreen()
	{
		// Searches the loaded scene objects rather than the screen stack.
		var main = GameObject.FindObjectOfType<MainScreen>();
		if (main != null)
		{
			main.UpdateTopNavData();
		}
	}

	public void HideNavigations()
	{
		foreach (var bundle in screensStack)
		{
			// Covers every screen of every stacked bundle, not just the top one.
			bundle.ScreensAll.ForEach(s => s.HideNavigations(true));
		}
	}
	
	
	public void UpdateTrainingElements()
	{
		// An "as" cast, so nothing happens unless the current screen is a MainScreen.
		var main = CurrentScreen as MainScreen;
		if (main != null)
		{
			main.UpdateTrainingElements();
		}
	}
}
