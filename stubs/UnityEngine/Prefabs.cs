// Stands in for part of the Unity engine: cloning a GameObject hierarchy (Instantiate) with its
// serialized fields, and the blank placeholders that play missing prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Prefabs
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object skip = new object();
		// How many blank entries an empty list or array field of a placeholder gets, and how deep
		// blank children of placeholders are themselves filled.
		const int fillCount = 4, fillDepth = 3;

		/// <summary>Clones the hierarchy of original; references into it are remapped to the clones.</summary>
		internal static Object instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = cloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) copyFields(c, (Component)pair.Value, map);
			root.asset = false;
			root.refresh();
			return map[original];
		}

		static GameObject cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.asset = parent == null;
			if (!src.activeSelf) go.SetActive(false);
			if (parent != null) go.transform.setParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			HashSet<Component> used = new HashSet<Component>();
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// RequireComponent may already have added one of this type.
				Component copy = go.components.Find(k => k.GetType() == c.GetType() && !(k is Transform) && !used.Contains(k)) ?? go.AddComponent(c.GetType());
				used.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) cloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies the fields Unity would serialize: public or [SerializeField], not [NonSerialized].
		/// The engine's own components copy all their state.</summary>
		static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!engine && !serialized(f)) continue;
					object v = cloneValue(f.GetValue(from), map, 0);
					if (v != skip) f.SetValue(to, v);
				}
			}
		}

		static bool serialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral;
		}

		/// <summary>The clone of a serialized value, or skip for a type Unity does not serialize.</summary>
		static object cloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (depth > 7 || v is Delegate) return skip;
			if (v is Array arr)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
				{
					object e = cloneValue(arr.GetValue(i), map, depth + 1);
					if (e == skip) return skip;
					copy.SetValue(e, i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					object e = cloneValue(item, map, depth + 1);
					if (e == skip) return skip;
					copy.Add(e);
				}
				return copy;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return skip;
			object obj = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(Fields))
				{
					if (!serialized(f) && bt.Assembly != typeof(Object).Assembly) continue;
					object e = cloneValue(f.GetValue(v), map, depth + 1);
					if (e != skip) f.SetValue(obj, e);
				}
			return obj;
		}

		/// <summary>A GameObject with these components, its unset object fields filled with blank children.
		/// Left out of the scene (a Resources template) when asset is true.</summary>
		internal static GameObject placeholder(string name, Type[] components, bool asset)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			foreach (Type t in components) go.AddComponent(t);
			foreach (Component c in go.GetComponents<Component>()) fill(c, 0);
			StandIn.placeholderBuilt?.Invoke(go);
			go.asset = asset;
			go.refresh();
			return go;
		}

		/// <summary>Gives each null public or [SerializeField] field of a GameObject, Transform or component type a
		/// blank child named after the field (a component of that type on the same object instead, when there is
		/// one; lists and arrays get fillCount entries), each null Material field a blank material
		/// with a blank texture and each null AnimationCurve an empty curve, as the inspector leaves them.</summary>
		static void fill(Component c, int depth)
		{
			if (depth >= fillDepth) return;
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!serialized(f) || f.IsDefined(typeof(HideInInspector), true) || (StandIn.fillFilter != null && !StandIn.fillFilter(f))) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(c);
					if (v == null && fillable(ft)) f.SetValue(c, sibling(c, ft) ?? blank(c, f.Name, ft, depth));
					else if (v == null && ft == typeof(Material))
						f.SetValue(c, new Material(Shader.Find("Diffuse")) { name = f.Name, mainTexture = new Texture { name = f.Name } });
					else if (v == null && ft == typeof(AnimationCurve)) f.SetValue(c, new AnimationCurve());
					else if (ft.IsArray && fillable(ft.GetElementType()) && (v == null || ((Array)v).Length == 0))
					{
						Array arr = Array.CreateInstance(ft.GetElementType(), fillCount);
						for (int i = 0; i < arr.Length; i++) arr.SetValue(blank(c, f.Name + i, ft.GetElementType(), depth), i);
						f.SetValue(c, arr);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && fillable(ft.GetGenericArguments()[0])
						&& (v == null || ((IList)v).Count == 0))
					{
						IList list = (IList)(v ?? Activator.CreateInstance(ft));
						for (int i = 0; i < fillCount; i++) list.Add(blank(c, f.Name + i, ft.GetGenericArguments()[0], depth));
						f.SetValue(c, list);
					}
				}
		}

		/// <summary>Another component of that type on the owner's object (not a Transform), or null.</summary>
		static Component sibling(Component owner, Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Transform)) return null;
			return owner.gameObject.components.Find(k => k != owner && type.IsInstanceOfType(k));
		}

		static bool fillable(Type t)
		{
			return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));
		}

		static object blank(Component owner, string name, Type type, int depth)
		{
			GameObject child = new GameObject(name);
			child.transform.setParent(owner.transform, false);
			if (type == typeof(GameObject)) return child;
			if (type == typeof(Transform)) return child.transform;
			Component made = child.AddComponent(type);
			foreach (Component c in child.GetComponents<Component>()) fill(c, depth + 1);
			return made;
		}
	}
}
