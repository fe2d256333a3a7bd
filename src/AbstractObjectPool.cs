using System.Collections.Generic;

/// <summary>
/// A pool of reusable scene objects. borrowObject hands back a returned object, or makes a new one
/// through createObject when none is free; the key names what to make, so a pool that serves
/// several kinds is kept per key by its owner. Showing and hiding the objects is left to callers.
/// </summary>
public abstract class AbstractObjectPool<T> where T : UnityEngine.Object
{
	private Stack<T> freeObjects = new Stack<T>();

	/// <summary>
	/// Makes a new object for the key, e.g. by cloning the prefab it names.
	/// </summary>
	public abstract T createObject(string key = null);

	public T borrowObject(string key = null)
	{
		while (freeObjects.Count > 0)
		{
			T obj = freeObjects.Pop();
			// An object destroyed while it waited in the pool is dropped.
			if (obj != null)
			{
				return obj;
			}
		}
		return createObject(key);
	}

	/// <summary>
	/// Frees the object for the next borrow. A null object is ignored, and an object already free
	/// is not added twice, so it can't be lent to two users.
	/// </summary>
	public void returnObject(T obj)
	{
		if (obj == null || freeObjects.Contains(obj))
		{
			return;
		}
		freeObjects.Push(obj);
	}
}
