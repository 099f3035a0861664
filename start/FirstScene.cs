// What the first scene of the game holds, built in code since scenes are not written: the UI root and the persistent managers.
using UnityEngine;

public static class FirstScene
{
    public static void Create()
    {
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
    }

    public static bool IsUp()
    {
        return Time.realtimeSinceStartup > 2f;
    }

    public static void Stop()
    {
    }
}
