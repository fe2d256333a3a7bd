// Stands in for part of the Unity engine: Object, Component, GameObject and Transform, with the
// scene hierarchy, active state, components and messages sent by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Options for SendMessage and its kin.</summary>
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	/// <summary>The space a Translate works in.</summary>
	public enum Space
	{
		World = 0
	}

	/// <summary>The base of everything the engine owns. A destroyed object equals null.</summary>
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string mName = "";
		internal bool destroyed;

		public string name { get { return getName(); } set { setName(value); } }
		internal virtual string getName() { return mName; }
		internal virtual void setName(string value) { mName = value; }

		public int GetInstanceID() { return id; }

		/// <summary>A field-by-field copy with its own identity (Instantiate of an asset such as a Material).</summary>
		internal Object copy()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++nextId;
			return o;
		}

		static bool isNull(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = isNull(x), yn = isNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return id; }

		/// <summary>Clones a GameObject (or the GameObject of a component) with its whole hierarchy.</summary>
		public static Object Instantiate(Object original) { return Prefabs.instantiate(original); }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!isNull(obj)) StandIn.scheduleDestroy(obj);
		}
	}

	/// <summary>A part attached to a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject mGameObject;

		public Component() { mGameObject = GameObject.attaching; }

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }

		internal override string getName() { return mGameObject == null ? base.getName() : mGameObject.name; }
		internal override void setName(string value)
		{
			if (mGameObject == null) base.setName(value);
			else mGameObject.name = value;
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	/// <summary>An object in the scene: a name, a Transform and components.</summary>
	public sealed class GameObject : Object
	{
		/// <summary>The GameObject a component under construction belongs to.</summary>
		internal static GameObject attaching;

		internal readonly List<Component> components = new List<Component>();
		readonly Transform mTransform;
		bool mActive = true;
		/// <summary>Set on a Resources template (or a clone being built): it and its children are not in the scene.</summary>
		internal bool asset;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			GameObject prev = attaching;
			attaching = this;
			try { mTransform = new Transform(); }
			finally { attaching = prev; }
			this.components.Add(mTransform);
			StandIn.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>The first active object of that name; "a/b" names it with its parents' names, "/a/b" from a root.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in StandIn.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.mTransform;
				int i = parts.Length - 1;
				for (; i >= 0 && !(t is null) && t.name == parts[i]; i--) t = t.mParent;
				if (i < 0 && (!name.StartsWith("/") || t is null)) return go;
			}
			return null;
		}

		public bool activeSelf { get { return mActive; } }
		/// <summary>Active itself and through all its parents, ignoring whether it sits in the scene.</summary>
		internal bool activeChain { get { return mActive && (mTransform.mParent is null || mTransform.mParent.mGameObject.activeChain); } }
		internal bool inScene
		{
			get
			{
				for (Transform t = mTransform; !(t is null); t = t.mParent) if (t.mGameObject.asset) return false;
				return !destroyed;
			}
		}
		public bool activeInHierarchy { get { return activeChain && inScene; } }
		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			mActive = value;
			refresh();
		}

		/// <summary>Brings every behaviour below in step with the active state (Awake, OnEnable, OnDisable).</summary>
		internal void refresh()
		{
			bool act = activeInHierarchy;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) mb.refreshLive(act);
			foreach (Transform child in mTransform.children.ToArray()) child.mGameObject.refresh();
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return mTransform;
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			GameObject prev = attaching;
			attaching = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(componentType, true); }
			finally { attaching = prev; }
			c.mGameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				StandIn.behaviours.Add(mb);
				mb.refreshLive(activeInHierarchy);
			}
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T t) found.Add(t);
			return found.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>The components of this type on this object and its children, active ones only (depth first).</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			collect(this, found);
			return found.ToArray();
		}
		static void collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.activeChain) return;
			foreach (Component c in go.components) if (c is T t) found.Add(t);
			foreach (Transform child in go.mTransform.children) collect(child.mGameObject, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>Calls the named method on every behaviour of this object (private ones too).</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Messages reach only active objects; disabled behaviours still receive them.
		bool deliver(string methodName, object value)
		{
			if (destroyed || !activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = StandIn.findMethod(c.GetType(), methodName, value);
				if (m == null) continue;
				got = true;
				StandIn.call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			return got;
		}
	}

	/// <summary>Position, rotation and scale of a GameObject, and its place in the hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 mLocalPosition = Vector3.zero;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
		public Transform parent { get { return mParent; } set { setParent(value, true); } }

		internal void setParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, mParent)) return;
			for (Transform t = p; !(t is null); t = t.mParent)
				if (ReferenceEquals(t, this)) { Debug.LogError("A transform can't be its own parent"); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (!(mParent is null)) mParent.children.Remove(this);
			mParent = p;
			if (!(p is null)) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				localScale = p is null ? ws : divide(ws, p.lossyScale);
			}
			mGameObject.refresh();
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The child with this name, or at this "a/b" path below.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return mParent is null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent is null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent is null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return mParent is null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		static Vector3 divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		/// <summary>A point from this transform's local space to world space.</summary>
		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 v = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, position);
			return mParent is null ? v : mParent.TransformPoint(v);
		}
		/// <summary>A point from world space to this transform's local space.</summary>
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 v = mParent is null ? position : mParent.InverseTransformPoint(position);
			return divide(Quaternion.Inverse(mLocalRotation) * (v - mLocalPosition), mLocalScale);
		}

		/// <summary>Moves along the world axes.</summary>
		public void Translate(Vector3 translation, Space relativeTo) { position += translation; }

		/// <summary>Turns about its own axes.</summary>
		public void Rotate(Vector3 eulerAngles) { mLocalRotation = mLocalRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 axis, float angle) { mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis); }

		/// <summary>Turns the forward axis toward the target.</summary>
		public void LookAt(Transform target)
		{
			Vector3 dir = target.position - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir);
		}
	}
}
