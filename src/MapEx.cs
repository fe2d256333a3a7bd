using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Lenient Hashtable getters, also callable as extensions: a null map, a missing key or a null
/// value gives the default and never throws, and numbers convert between types (JSON tables hold
/// doubles, saved tables may hold longs read as ints).
/// </summary>
public static class MapEx
{
	/// <summary>
	/// Builds a Hashtable in one expression: builder().Add(k, v)...ToMap().
	/// </summary>
	public class Builder
	{
		Hashtable map = new Hashtable();

		public Builder Add(object key, object val)
		{
			map[key] = val;
			return this;
		}

		public Hashtable ToMap()
		{
			return map;
		}
	}

	public static Builder builder()
	{
		return new Builder();
	}

	public static object getObject(this Hashtable map, object key)
	{
		return (map == null || key == null) ? null : map[key];
	}

	public static int getInt(this Hashtable map, object key)
	{
		return (int)toLong(getObject(map, key));
	}

	public static long getLong(this Hashtable map, object key)
	{
		return toLong(getObject(map, key));
	}

	/// <summary>
	/// true for true, "true" (any case) and non-zero numbers.
	/// </summary>
	public static bool getBool(this Hashtable map, object key)
	{
		object v = getObject(map, key);
		if (v is bool)
		{
			return (bool)v;
		}
		if (v is string)
		{
			return string.Equals((string)v, "true", StringComparison.OrdinalIgnoreCase);
		}
		return toLong(v) != 0;
	}

	/// <summary>
	/// The value's text, "" when there is none.
	/// </summary>
	public static string getString(this Hashtable map, object key)
	{
		return Convert.ToString(getObject(map, key), CultureInfo.InvariantCulture);
	}

	public static Hashtable getMap(this Hashtable map, object key)
	{
		return getObject(map, key) as Hashtable;
	}

	public static ArrayList getList(this Hashtable map, object key)
	{
		return getObject(map, key) as ArrayList;
	}

	public static byte[] getBytes(this Hashtable map, object key)
	{
		return getObject(map, key) as byte[];
	}

	static long toLong(object v)
	{
		if (v is string)
		{
			return ((string)v).stringToLong();
		}
		try
		{
			return Convert.ToInt64(v, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			// Not a number (a map, a list, bytes) or out of range.
			return 0;
		}
	}
}
