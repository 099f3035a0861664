// What the first scene of the game holds, built in code since scenes are not written: the UI root with the screen and popup
// managers, and the persistent managers that Singleton<T> finds. It also starts and stops the game server stand-in.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class FirstScene
{
    // Components of the "UI Root" object and of its children (the UI managers).
    private static readonly string[] UiRootComponents = { "UIRoot", "ScreensManager" };
    private static readonly string[] UiManagers = { "PopupSystem", "TutorialManager" };

    // Persistent managers, each on its own object under "Managers"; LoadingManager starts the loading in its Start.
    private static readonly string[] Managers =
    {
        "GameManager", "GymManager", "GymDesignManager", "FightManager", "PurchasesTool", "AudioManager", "IconManager", "Invoker",
        "Assets.Scripts.Helper.TrainingHelper", "Assets.Scripts.Helper.RestingHelper", "Assets.Common.Helpers.FighterHelper", "GuestCoachManager", "AchievementManager",
        "NewsManager", "NotificationManager", "NavigationQuestsManager", "EventsManager", "GoldStashManager", "TournamentBuilder",
        "OneSignalHandler", "LoadingManager"
    };

    private static readonly Assembly Game = Assembly.Load("Assembly-CSharp");

    public static void Create()
    {
        GameServer.Server.Start();

        GameObject uiRoot = new GameObject("UI Root");
        foreach (string name in UiRootComponents) Add(uiRoot, name);
        foreach (string name in UiManagers) Add(NewChild(uiRoot, name), name);
        UnityEngine.Object.DontDestroyOnLoad(uiRoot);

        GameObject managers = new GameObject("Managers");
        UnityEngine.Object.DontDestroyOnLoad(managers);
        foreach (string name in Managers) Add(NewChild(managers, name.Split('.').Last()), name);
    }

    // The game is up once its main screen is open.
    public static bool IsUp()
    {
        return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Any(b => b.GetType().Name == "MainScreen" && b.gameObject.activeInHierarchy);
    }

    public static void Stop()
    {
        GameServer.Server.Stop();
    }

    private static GameObject NewChild(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static void Add(GameObject go, string typeName)
    {
        Type type = Game.GetType(typeName) ?? typeof(UIRoot).Assembly.GetType(typeName);
        if (type == null)
        {
            Debug.LogWarning("First scene: " + typeName + " is not in the build");
            return;
        }
        go.AddComponent(type);
    }
}
