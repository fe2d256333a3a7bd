using System;
using System.Collections;

/// <summary>
/// The map that BIO2 decodes and the ServiceClientBuilder messages read their fields from.
/// Field keys are the int codes of the message classes; a missing or null field gives the
/// type's default (an empty string and an empty list rather than null).
/// </summary>
public class NewMap : Hashtable
{
	public NewMap()
	{
	}

	NewMap(IDictionary map) : base(map)
	{
	}

	/// <summary>
	/// The same object when it already is a NewMap, otherwise a copy of the plain map.
	/// </summary>
	public static NewMap create(Hashtable map)
	{
		if (map == null)
			return null;
		return map as NewMap ?? new NewMap(map);
	}

	// Numbers convert whatever width the wire gave them (byte, short, int, long or double).
	public int getInt(int key)
	{
		return Convert.ToInt32(this[key]);
	}

	public long getLong(int key)
	{
		return Convert.ToInt64(this[key]);
	}

	public double getDouble(int key)
	{
		return Convert.ToDouble(this[key]);
	}

	public bool getBool(int key)
	{
		return Convert.ToBoolean(this[key]);
	}

	public string getString(int key)
	{
		return Convert.ToString(this[key]);
	}

	/// <summary>
	/// Every list wrapper walks the result, so a missing list is an empty one.
	/// </summary>
	public ArrayList getList(int key)
	{
		return this[key] as ArrayList ?? new NewList();
	}

	/// <summary>
	/// A nested message map, or null when the field is absent.
	/// </summary>
	public NewMap getNewMap(int key)
	{
		return create(this[key] as Hashtable);
	}
}
