// Stand-in for the Unity engine: MonoBehaviour, coroutines and yield instructions, Invoke by method name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// A null routine gives null here with no message, where Unity throws a
			// NullReferenceException.
			if (routine == null) return null;
			if (destroyed || go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine, null);
			PlayerLoop.coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = PlayerLoop.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var c = StartCoroutine((IEnumerator)m.Invoke(this, value != null ? new[] { value } : null));
			if (c != null) c.methodName = methodName;
			return c;
		}
		public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in PlayerLoop.coroutines.ToArray()) if (ReferenceEquals(c.owner, this) && c.Root == routine) c.Stop();
		}
		public void StopCoroutine(string methodName)
		{
			foreach (var c in PlayerLoop.coroutines.ToArray()) if (ReferenceEquals(c.owner, this) && c.methodName == methodName) c.Stop();
		}
		public void StopAllCoroutines()
		{
			foreach (var c in PlayerLoop.coroutines.ToArray()) if (ReferenceEquals(c.owner, this)) c.Stop();
		}

		public void Invoke(string methodName, float time) { PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1f }); }
		/// <summary>
		/// A repeat rate of zero or less is accepted here, and the runs then come at least 0.001
		/// seconds apart, where Unity throws for a rate not above 0.00001.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { PlayerLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
		public void CancelInvoke(string methodName) { PlayerLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float resumeAt;
		internal bool done;
		internal int steppedFrame = -1;
		internal IEnumerator Root;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner; this.methodName = methodName; Root = routine;
			stack.Push(routine);
		}

		internal void Stop() { done = true; PlayerLoop.coroutines.Remove(this); }

		internal bool Ready(bool endOfFrame)
		{
			if (endOfFrame || waitingOn is WaitForEndOfFrame) return endOfFrame && waitingOn is WaitForEndOfFrame;
			switch (waitingOn)
			{
				case WaitForSeconds _: return Time.time >= resumeAt;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				default: return true;
			}
		}

		internal void Step()
		{
			steppedFrame = PlayerLoop.inFrame ? Time.frameCount : -1;
			while (!done && stack.Count > 0)
			{
				var top = stack.Peek();
				bool moved;
				PlayerLoop.current = this;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				finally { PlayerLoop.current = null; }
				if (done) return;
				if (!moved) { stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitingOn = y;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				if (y is Coroutine c && c.done) continue;
				return;
			}
			done = true;
			PlayerLoop.coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal Func<bool> check;
		internal bool finished;
		public bool isDone => finished || (check != null && check());
		public bool allowSceneActivation { get; set; } = true;
		internal void Finish() { finished = true; }
	}
}
