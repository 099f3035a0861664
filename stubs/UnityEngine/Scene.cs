// Stand-in for the Unity engine: scenes are not written; loading one makes a new empty scene active (DontDestroyOnLoad objects survive).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	class SceneInfo { internal string name; }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal readonly SceneInfo info;
		internal Scene(SceneInfo info) { this.info = info; }
		public string name => info?.name;
		public GameObject[] GetRootGameObjects()
		{
			var i = info;
			return PlayerLoop.gameObjects.Where(g => !g.destroyed && g.sceneInfo == i && g.transform.parent == null).ToArray();
		}
		public void GetRootGameObjects(List<GameObject> rootGameObjects) { rootGameObjects.Clear(); rootGameObjects.AddRange(GetRootGameObjects()); }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		internal static SceneInfo activeScene = new SceneInfo { name = "Main" };
		internal static readonly SceneInfo dontDestroyScene = new SceneInfo { name = "DontDestroyOnLoad" };
		static readonly List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene(activeScene); }

		// Like Unity, the load happens at the start of the next frame.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			// Any name is accepted here, while Unity logs an error and returns null for a scene
			// missing from the build settings.
			var op = new AsyncOperation();
			pending.Add((sceneName, op));
			return op;
		}

		internal static void ProcessPending()
		{
			foreach (var p in pending.ToArray())
			{
				if (!p.op.allowSceneActivation) continue;
				pending.Remove(p);
				foreach (var g in PlayerLoop.gameObjects.ToArray())
					if (!g.destroyed && g.sceneInfo == activeScene && g.transform.parent == null) g.DestroyNow();
				activeScene = new SceneInfo { name = p.name };
				sceneLoaded?.Invoke(new Scene(activeScene), LoadSceneMode.Single);
				p.op.Finish();
			}
		}

		internal static void Reset()
		{
			pending.Clear();
			activeScene = new SceneInfo { name = "Main" };
		}
	}
}
