// Stands in for the Unity engine's player loop: the host's entry to run frames, reset the scene and
// name the component types that Resources prefab paths carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine stand-in.</summary>
	public static class StandIn
	{
		/// <summary>Names the component types a Resources prefab path carries; null (or a null answer): no asset.</summary>
		public static Func<string, Type[]> prefabResolver;
		/// <summary>Called with each placeholder once it is filled, before Awake: the host adds what a real prefab
		/// would carry (templates pass it on to their clones).</summary>
		public static Action<GameObject> placeholderBuilt;
		/// <summary>Asked for each field a placeholder would fill; false leaves it empty (a link the game makes at run time).</summary>
		public static Func<FieldInfo, bool> fillFilter;
		/// <summary>Builds the scene of that name (Application.LoadLevelAsync), in place of the scene there is.</summary>
		public static Action<string> levelLoader;
		internal static string levelToLoad;

		static string mDataPath;
		static string mPersistentDataPath;

		/// <summary>Application.dataPath: the "Assets" folder of the nearest ancestor of the program that has one.</summary>
		public static string dataPath
		{
			get
			{
				if (mDataPath == null) mDataPath = findAssets();
				return mDataPath;
			}
			set { mDataPath = value; Resources.clear(); }
		}

		/// <summary>Application.persistentDataPath: a folder under the system temp dir unless set.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (mPersistentDataPath == null) mPersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-persistent");
				Directory.CreateDirectory(mPersistentDataPath);
				return mPersistentDataPath;
			}
			set { mPersistentDataPath = value; PlayerPrefs.reload(); }
		}

		static string findAssets()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return Path.Combine(d.FullName, "Assets");
			return Path.Combine(AppContext.BaseDirectory, "Assets");
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<Object> pendingDestroy = new List<Object>();

		internal class InvokeCall
		{
			internal MonoBehaviour owner;
			internal string name;
			internal float due;
			internal float repeat;
		}

		/// <summary>Builds a GameObject in the scene with these components, unset object fields filled with
		/// blank children; Awake/OnEnable run once it is filled.</summary>
		public static GameObject placeholder(string name, params Type[] components)
		{
			return Prefabs.placeholder(name, components, false);
		}

		/// <summary>Runs one frame: the clock, Start, Update, Invoke, coroutines, LateUpdate, then Destroy.</summary>
		public static void frame(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += Time.deltaTime;

			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (mb.live && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					callMessage(mb, "Start");
				}
			foreach (MonoBehaviour mb in all) if (mb.live && mb.started && !mb.destroyed) callMessage(mb, "Update");

			foreach (InvokeCall ic in invokes.ToArray())
			{
				if (ic.due > Time.time || !invokes.Contains(ic)) continue;
				if (ic.owner.destroyed) { invokes.Remove(ic); continue; }
				if (ic.repeat > 0) ic.due += ic.repeat;
				else invokes.Remove(ic);
				MethodInfo m = findMethod(ic.owner.GetType(), ic.name, null);
				if (m != null) call(ic.owner, m, null);
			}

			runCoroutines();
			foreach (MonoBehaviour mb in all) if (mb.live && mb.started && !mb.destroyed) callMessage(mb, "LateUpdate");

			Object[] due = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in due) destroyNow(o);
			Input.keyDown = KeyCode.None;

			string level = levelToLoad;
			levelToLoad = null;
			if (level != null) levelLoader?.Invoke(level);
		}

		/// <summary>A key pressed: Input reports it down in the next frame.</summary>
		public static void pressKey(KeyCode key) { Input.keyDown = key; }

		// A coroutine that waits for another goes on in the frame that one ends, hence the repeat.
		static void runCoroutines()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.owner.destroyed) co.done = true;
					if (co.done) continue;
					if (co.ready())
					{
						co.step();
						again |= co.done;
					}
				}
				coroutines.RemoveAll(c => c.done);
			}
		}

		/// <summary>Runs frames (of 1/30 s) for that many seconds of the clock.</summary>
		public static void wait(float seconds)
		{
			const float step = 1f / 30f;
			for (float left = seconds; left > 1e-6f; left -= step) frame(Math.Min(step, left));
		}

		/// <summary>The player quits: OnApplicationQuit to every behaviour on.</summary>
		public static void quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.live && !mb.destroyed) callMessage(mb, "OnApplicationQuit");
		}

		/// <summary>Clears the scene, the clock, pending calls, the loaded assets and the host's prefab and level hooks.</summary>
		public static void reset()
		{
			prefabResolver = null;
			placeholderBuilt = null;
			fillFilter = null;
			levelLoader = null;
			levelToLoad = null;
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			Resources.clear();
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
		}

		internal static void scheduleDestroy(Object obj) { pendingDestroy.Add(obj); }

		/// <summary>Destroys a GameObject with its children, or one component: OnDisable, OnDestroy, then gone.</summary>
		internal static void destroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) destroyNow(c);
				Transform parent = go.transform.mParent;
				if (!(parent is null)) parent.children.Remove(go.transform);
				go.transform.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.live) { mb.live = false; callMessage(mb, "OnDisable"); }
					if (mb.awoken) callMessage(mb, "OnDestroy");
					mb.StopAllCoroutines();
					mb.CancelInvoke();
					behaviours.Remove(mb);
				}
				c.destroyed = true;
				if (c.gameObject != null) c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();

		/// <summary>The most derived method of that name (private ones too) taking the one argument given, or none.</summary>
		internal static MethodInfo findMethod(Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo none = null;
				foreach (MethodInfo m in t.GetMethods(Methods))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) none = none ?? m;
					else if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
				}
				if (none != null) return none;
			}
			return null;
		}

		/// <summary>Calls a lifecycle message (Awake, Start, Update ...) if the behaviour has it; a Start that
		/// returns an iterator runs as a coroutine.</summary>
		internal static void callMessage(MonoBehaviour mb, string name)
		{
			Tuple<Type, string> key = Tuple.Create(mb.GetType(), name);
			if (!messages.TryGetValue(key, out MethodInfo m)) messages[key] = m = findMethod(mb.GetType(), name, null);
			if (m == null) return;
			if (call(mb, m, null) is IEnumerator routine && !mb.destroyed) mb.StartCoroutine(routine);
		}

		/// <summary>Calls a script method the way the engine does: an exception is logged and play goes on.</summary>
		internal static object call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}
	}
}
