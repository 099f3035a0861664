// Stand-in for the Unity engine: scenes are not written; loading one makes a new empty scene active (DontDestroyOnLoad objects survive).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	class SceneInfo { internal string name; }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal readonly SceneInfo info;
		internal Scene(SceneInfo info) { this.info = info; }
		public string name => info?.name;
		public bool IsValid() { return info != null; }
		public GameObject[] GetRootGameObjects()
		{
			var i = info;
			return PlayerLoop.gameObjects.Where(g => !g.destroyed && g.sceneInfo == i && g.transform.parent == null).ToArray();
		}
		public void GetRootGameObjects(List<GameObject> rootGameObjects) { rootGameObjects.Clear(); rootGameObjects.AddRange(GetRootGameObjects()); }
		public static bool operator ==(Scene a, Scene b) { return a.info == b.info; }
		public static bool operator !=(Scene a, Scene b) { return a.info != b.info; }
		public override bool Equals(object o) { return o is Scene s && s.info == info; }
		public override int GetHashCode() { return info?.GetHashCode() ?? 0; }
	}

	public static class SceneManager
	{
		internal static SceneInfo activeScene = new SceneInfo { name = "Main" };
		internal static readonly SceneInfo dontDestroyScene = new SceneInfo { name = "DontDestroyOnLoad" };
		static readonly List<SceneInfo> loaded = new List<SceneInfo> { activeScene };
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

		public static Scene GetActiveScene() { return new Scene(activeScene); }

		// Like Unity, the load happens at the start of the next frame.
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { pending.Add((sceneName, mode, null)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			pending.Add((sceneName, mode, op));
			return op;
		}

		internal static void ProcessPending()
		{
			foreach (var p in pending.ToArray())
			{
				if (p.op != null && !p.op.allowSceneActivation) continue;
				pending.Remove(p);
				var scene = new SceneInfo { name = p.name };
				if (p.mode == LoadSceneMode.Single)
				{
					foreach (var g in PlayerLoop.gameObjects.ToArray())
						if (!g.destroyed && loaded.Contains(g.sceneInfo) && g.transform.parent == null) g.DestroyNow();
					loaded.Clear();
					activeScene = scene;
					Time.LevelLoaded();
				}
				loaded.Add(scene);
				p.op?.Finish();
			}
		}

		internal static void Reset()
		{
			pending.Clear(); loaded.Clear();
			activeScene = new SceneInfo { name = "Main" };
			loaded.Add(activeScene);
		}
	}
}
