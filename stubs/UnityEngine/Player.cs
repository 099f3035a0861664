// Stand-in for the Unity engine: the player loop (messages, Start/Update/LateUpdate, coroutines, invokes, end-of-frame destroy) and Time.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		static string dataPath, resourcesRoot;

		public static void Frame() { PlayerLoop.Frame(); }

		public static bool RunUntil(Func<bool> done, float timeoutSeconds)
		{
			var sw = Stopwatch.StartNew();
			while (!done())
			{
				if (sw.Elapsed.TotalSeconds >= timeoutSeconds) return done();
				var start = sw.Elapsed.TotalMilliseconds;
				Frame();
				var left = 1000.0 / 60 - (sw.Elapsed.TotalMilliseconds - start);
				if (left > 0) System.Threading.Thread.Sleep((int)left);
			}
			return true;
		}

		public static void Post(Action a) { PlayerLoop.posted.Enqueue(a); }

		public static void Reset() { PlayerLoop.Reset(); }

		public static string PersistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					var env = Environment.GetEnvironmentVariable("MMA_DATA_PATH");
					dataPath = !string.IsNullOrEmpty(env) ? env : Path.Combine(RepoRoot() ?? AppContext.BaseDirectory, ".data");
				}
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; PlayerPrefs.cache = null; }
		}

		public static string ResourcesRoot
		{
			get { return resourcesRoot ??= Path.Combine(RepoRoot() ?? AppContext.BaseDirectory, "src"); }
			set { resourcesRoot = value; Resources.Clear(); }
		}

		static string RepoRoot()
		{
			for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "src", "Assembly-CSharp.csproj"))) return d.FullName;
			return null;
		}
	}

	static class PlayerLoop
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		internal static Coroutine current;
		internal static bool inFrame;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal class Invocation { public MonoBehaviour owner; public string method; public float due; public float repeat; }

		internal static IEnumerable<GameObject> SceneObjects() { return gameObjects.Where(g => !g.destroyed && !g.isAsset).ToArray(); }

		#region Messages
		internal static MethodInfo FindMethod(Type t, string name, int args)
		{
			var key = (t, name, args);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var bt = t; bt != null && m == null; bt = bt.BaseType)
				m = bt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.ContainsGenericParameters);
			if (m == null && args == 1) m = FindMethod(t, name, 0);
			return methods[key] = m;
		}

		internal static void SendMessageTo(MonoBehaviour target, string name, object arg)
		{
			var m = FindMethod(target.GetType(), name, 1);
			if (m == null) return;
			try
			{
				var ret = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (ret is System.Collections.IEnumerator e && target.gameObject.activeInHierarchy) target.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
		}

		static void Call(MonoBehaviour mb, string name)
		{
			var m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return;
			try
			{
				var ret = m.Invoke(mb, null);
				if (ret is System.Collections.IEnumerator e && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
		#endregion

		#region Lifecycle
		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			if (!c.go.isAsset && c.go.activeInHierarchy) { Awake(mb); if (mb.enabledRaw && !mb.destroyed) Enable(mb); }
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}
		internal static void Enable(MonoBehaviour mb) { Call(mb, "OnEnable"); }
		internal static void Disable(MonoBehaviour mb) { Call(mb, "OnDisable"); }

		internal static void Activate(GameObject go)
		{
			if (go.isAsset || !go.activeInHierarchy) return;
			AwakeAndEnable(go.Walk(false).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray());
		}

		static void AwakeAndEnable(MonoBehaviour[] list)
		{
			foreach (var mb in list)
			{
				if (mb.destroyed || !mb.go.activeInHierarchy) continue;
				Awake(mb);
				if (!mb.destroyed && mb.enabledRaw && mb.go.activeInHierarchy) Enable(mb);
			}
		}

		internal static void ChangeActivation(GameObject go, Action change)
		{
			var before = go.Walk(true).ToDictionary(g => g, g => g.activeInHierarchy && !g.isAsset);
			change();
			var turnedOn = new List<MonoBehaviour>();
			foreach (var kv in before)
			{
				bool now = kv.Key.activeInHierarchy && !kv.Key.isAsset;
				if (now == kv.Value) continue;
				foreach (var mb in kv.Key.components.OfType<MonoBehaviour>().ToArray())
				{
					if (mb.destroyed) continue;
					if (now) turnedOn.Add(mb);
					else
					{
						if (mb.enabledRaw && mb.awoken) Disable(mb);
						foreach (var c in coroutines.ToArray()) if (ReferenceEquals(c.owner, mb)) c.Stop();
					}
				}
			}
			AwakeAndEnable(turnedOn.ToArray());
		}

		internal static void SetScene(GameObject go, SceneInfo scene)
		{
			foreach (var g in go.Walk(true)) g.sceneInfo = scene;
		}

		internal static void DestroyGameObject(GameObject go)
		{
			var all = go.Walk(true).ToArray();
			var active = all.Select(g => g.activeInHierarchy && !g.isAsset).ToArray();
			for (int i = 0; i < all.Length; i++)
				foreach (var mb in all[i].components.OfType<MonoBehaviour>().ToArray())
					if (active[i] && !mb.destroyed && mb.enabledRaw && mb.awoken) Disable(mb);
			foreach (var g in all)
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
					if (!mb.destroyed && mb.awoken) Call(mb, "OnDestroy");
			go.transform.parent?.children.Remove(go.transform);
			foreach (var g in all)
			{
				foreach (var c in g.components) Forget(c);
				gameObjects.Remove(g);
				g.destroyed = true;
			}
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (mb.enabledRaw && mb.go.activeInHierarchy) Disable(mb);
				Call(mb, "OnDestroy");
			}
			c.go.components.Remove(c);
			Forget(c);
		}

		static void Forget(Component c)
		{
			if (c is MonoBehaviour m) behaviours.Remove(m);
			c.destroyed = true;
			if (!(c is MonoBehaviour mb)) return;
			coroutines.RemoveAll(x => { if (ReferenceEquals(x.owner, mb)) x.done = true; return ReferenceEquals(x.owner, mb); });
			invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
		}
		#endregion

		#region Frame
		internal static void Frame()
		{
			inFrame = true;
			try { RunFrame(); } finally { inFrame = false; }
		}

		static void RunFrame()
		{
			while (posted.TryDequeue(out var a))
			{
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
			Time.Advance();
			SceneManager.ProcessPending();

			var list = behaviours.ToArray();
			foreach (var mb in list)
				if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
			// FixedUpdate runs exactly once per frame here, on the same Time.time as Update,
			// whatever fixedDeltaTime is; Unity runs it zero or more times per frame, in fixed
			// steps of fixedDeltaTime.
			foreach (var mb in list) if (mb.started && Live(mb)) Call(mb, "FixedUpdate");
			foreach (var mb in list) if (mb.started && Live(mb)) Call(mb, "Update");

			foreach (var inv in invokes.ToArray())
			{
				if (Time.time < inv.due || !invokes.Contains(inv)) continue;
				if (inv.repeat >= 0f) inv.due = Time.time + Math.Max(inv.repeat, 0.001f); else invokes.Remove(inv);
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				// A name with no matching method does nothing here, where Unity logs an error that
				// the method couldn't be called.
				Call(inv.owner, inv.method);
			}
			RunCoroutines(false);
			foreach (var mb in list) if (mb.started && Live(mb)) Call(mb, "LateUpdate");
			RunCoroutines(true);

			while (destroyQueue.Count > 0)
			{
				var o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (!o.destroyed) o.DestroyNow();
			}
			Time.frameCount++;
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabledRaw && mb.go != null && !mb.go.isAsset && mb.go.activeInHierarchy; }

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
				if (!c.done && (endOfFrame || c.steppedFrame != Time.frameCount) && c.Ready(endOfFrame)) c.Step();
		}

		internal static void Reset()
		{
			foreach (var go in gameObjects.ToArray())
				if (!go.destroyed && go.transform.parent == null)
				{
					try { DestroyGameObject(go); } catch (Exception e) { Debug.LogException(e); }
				}
			gameObjects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
			destroyQueue.Clear();
			while (posted.TryDequeue(out _)) { }
			SceneManager.Reset();
			Resources.Clear();
			Placeholders.Clear();
			PlayerPrefs.cache = null;
			Time.Reset();
		}
		#endregion
	}

	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastReal;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

		internal static void Advance()
		{
			double now = clock.Elapsed.TotalSeconds;
			unscaledDeltaTime = (float)(now - lastReal);
			lastReal = now;
			unscaledTime += unscaledDeltaTime;
			deltaTime = Math.Min(unscaledDeltaTime, maximumDeltaTime) * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { time = 0; unscaledTime = 0; deltaTime = 0; frameCount = 0; timeScale = 1f; lastReal = clock.Elapsed.TotalSeconds; }
	}
}
