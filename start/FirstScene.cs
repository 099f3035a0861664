// What the first scene of the game holds, built in code since scenes are not written: the UI root with the screen and popup
// managers, and the persistent managers that Singleton<T> finds; and what a fight's arena scene holds besides. It also starts and
// stops the game server stand-in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class FirstScene
{
    // Components of the "UI Root" object and of its children (the UI managers).
    private static readonly Type[] UiRootComponents = { typeof(UIRoot), typeof(ScreensManager) };
    private static readonly Type[] UiManagers = { typeof(PopupSystem), typeof(TutorialManager) };

    // Persistent managers, each on its own object under "Managers"; LoadingManager starts the loading in its Start.
    private static readonly Type[] Managers =
    {
        typeof(GameManager), typeof(GymManager), typeof(GymDesignManager), typeof(FightManager), typeof(PurchasesTool), typeof(AudioManager),
        typeof(IconManager), typeof(Invoker), typeof(Assets.Scripts.Helper.TrainingHelper), Internal("Assets.Scripts.Helper.RestingHelper"),
        Internal("Assets.Common.Helpers.FighterHelper"), typeof(GuestCoachManager), typeof(AchievementManager), typeof(NewsManager),
        typeof(NotificationManager), typeof(NavigationQuestsManager), typeof(EventsManager), typeof(GoldStashManager), typeof(TournamentBuilder),
        typeof(OneSignalHandler), typeof(LoadingManager)
    };

    public static void Create()
    {
        GameServer.Server.Start();

        GameObject uiRoot = new GameObject("UI Root");
        foreach (Type type in UiRootComponents) uiRoot.AddComponent(type);
        foreach (Type type in UiManagers) NewChild(uiRoot, type.Name).AddComponent(type);
        UnityEngine.Object.DontDestroyOnLoad(uiRoot);

        GameObject managers = new GameObject("Managers");
        UnityEngine.Object.DontDestroyOnLoad(managers);
        foreach (Type type in Managers) NewChild(managers, type.Name).AddComponent(type);

        // A fight's arena scene holds the drawer menu (sound, leaving the replay for its result) and the ready button that the
        // tutorial highlights on a breakdown.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (!scene.name.StartsWith("Arena")) return;
            new GameObject(nameof(FightDrawerMenu)).AddComponent<FightDrawerMenu>();
            new GameObject("ReadyButton").AddComponent<UIWidget>();
        };
    }

    // The game is up once its main screen is open, or a new player's tutorial shows its first message.
    public static bool IsUp()
    {
        return UnityEngine.Object.FindObjectsOfType<MainScreen>().Any(screen => screen.gameObject.activeInHierarchy)
            || UnityEngine.Object.FindObjectsOfType<TutorialMessagePopup>().Any(popup => popup.gameObject.activeInHierarchy);
    }

    public static void Stop()
    {
        GameServer.Server.Stop();
    }

    // Managers that the game declares internal.
    private static Type Internal(string name)
    {
        return typeof(LoadingManager).Assembly.GetType(name, true);
    }

    private static GameObject NewChild(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
