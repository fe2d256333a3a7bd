// Stands in for NGUI 2.x's NGUITools and NGUIMath: the helpers the game's scripts and the other NGUI
// stand-ins call.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Shows or hides the object. Active state nests, so its children show or hide with it.
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	/// <summary>
	/// Puts the object and everything below it on the layer. Layers only sort what cameras draw,
	/// and nothing is drawn here, so the stand-in keeps none.
	/// </summary>
	public static void SetLayer(GameObject go, int layer)
	{
	}

	/// <summary>
	/// A copy of the prefab under parent, at the parent's origin with no rotation and unit scale.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}

	/// <summary>
	/// Gives the object a box collider (its own, or a new one) fitted around its active widgets.
	/// </summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
		{
			box = go.AddComponent<BoxCollider>();
		}
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	/// <summary>
	/// Destroys the object. A GameObject leaves its parent at once, so the parent's childCount drops
	/// before the end of the frame.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}

	/// <summary>
	/// The host has no audio: nothing plays and there is no source to hand back.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		return null;
	}

	/// <summary>
	/// The first T on the object or one of its parents.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}
}

public static class NGUIMath
{
	/// <summary>
	/// The box, in relativeTo's local space, that the active widgets at and below content cover. Each
	/// widget covers its relativeSize around its own origin (its transform scale makes it pixels).
	/// With no widget the box is empty at content's origin.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		Bounds b = new Bounds(relativeTo.InverseTransformPoint(content.position), Vector3.zero);
		bool first = true;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			Vector2 half = w.relativeSize * 0.5f;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, 0f);
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (first)
				{
					b = new Bounds(p, Vector3.zero);
					first = false;
				}
				else
				{
					b.Encapsulate(p);
				}
			}
		}
		return b;
	}
}
