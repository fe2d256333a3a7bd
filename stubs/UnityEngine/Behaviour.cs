// Stands in for part of the Unity engine: Behaviour, MonoBehaviour (lifecycle, Invoke, coroutines),
// the yield instructions and Time. StandIn.frame drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A component that can be switched on and off.</summary>
	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (this is MonoBehaviour mb && mGameObject != null) mb.refreshLive(mGameObject.activeInHierarchy);
			}
		}
	}

	/// <summary>The base of every script: lifecycle messages, Invoke and coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		/// <summary>Enabled on an active object: it gets Start, Update and LateUpdate.</summary>
		internal bool live;
		internal bool started;

		/// <summary>Awake the first time its object is active, then OnEnable/OnDisable as the state changes.</summary>
		internal void refreshLive(bool goActive)
		{
			if (destroyed) return;
			if (goActive && !awoken)
			{
				awoken = true;
				StandIn.callMessage(this, "Awake");
				goActive = mGameObject.activeInHierarchy;
				if (destroyed) return;
			}
			bool want = goActive && enabled;
			if (want && !live)
			{
				live = true;
				StandIn.callMessage(this, "OnEnable");
			}
			else if (!want && live)
			{
				live = false;
				StandIn.callMessage(this, "OnDisable");
			}
			// An inactive object runs no coroutines.
			if (!goActive && awoken) StopAllCoroutines();
		}

		/// <summary>Calls the named method after time seconds.</summary>
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		/// <summary>Calls the named method after time seconds, then every repeatRate seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (StandIn.findMethod(GetType(), methodName, null) == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			StandIn.invokes.Add(new StandIn.InvokeCall { owner = this, name = methodName, due = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { StandIn.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { StandIn.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
		public bool IsInvoking(string methodName) { return StandIn.invokes.Exists(i => i.owner == this && i.name == methodName); }

		/// <summary>Runs the iterator up to its first yield now, and on from there frame by frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return startCoroutine(routine, null); }
		/// <summary>Starts the named iterator method of this behaviour; StopCoroutine(methodName) stops it.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = StandIn.findMethod(GetType(), methodName, null);
			if (m == null || !(StandIn.call(this, m, null) is IEnumerator routine))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return startCoroutine(routine, methodName);
		}
		Coroutine startCoroutine(IEnumerator routine, string methodName)
		{
			if (mGameObject == null || !mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, methodName);
			StandIn.coroutines.Add(co);
			co.step();
			return co;
		}

		/// <summary>Stops this behaviour's coroutines started by that method name (not those started from an
		/// iterator, as in Unity).</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in StandIn.coroutines) if (co.owner == this && co.name == methodName) co.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine co in StandIn.coroutines) if (co.owner == this) co.done = true;
		}
	}

	/// <summary>Suspends a coroutine for some seconds of the stand-in's (scaled) clock.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine; yielding it waits for it to finish.</summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly string name;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		float resumeAt;
		int lastStep = -1;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			this.name = name;
			stack.Push(routine);
		}

		/// <summary>True when what it waits for is over (never in the frame it yielded).</summary>
		internal bool ready()
		{
			if (done || lastStep >= Time.frameCount) return false;
			if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitFor is Coroutine c) return c.done;
			return true;
		}

		/// <summary>Runs to the next yield; a yielded IEnumerator runs nested.</summary>
		internal void step()
		{
			lastStep = Time.frameCount;
			waitFor = null;
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitFor = y;
				if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
				return;
			}
			done = true;
		}
	}

	/// <summary>A level load or other background work; under the stand-in it is over at once.</summary>
	public class AsyncOperation
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	/// <summary>The stand-in's clock, advanced by StandIn.frame.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get; internal set; }
	}
}
