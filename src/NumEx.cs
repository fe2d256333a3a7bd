using System;
using System.Globalization;

/// <summary>
/// Number helpers: the in-memory encoding of live player numbers, random numbers, lenient parsing
/// of text and zero padding. stringToInt/stringToLong are also called as extensions on string.
/// </summary>
public static class NumEx
{
	static readonly Random random = new Random();

	// Encoded values are the plain value times an odd key (mod 2^32 or 2^64), so a memory scan
	// can't find them by value. They never leave memory, so the key is picked anew each run; zero
	// stays zero, so a field no setter has touched still reads 0.
	static readonly ulong longKey = newKey();
	static readonly ulong longKeyInv = inverse(longKey);
	static readonly uint intKey = (uint)longKey;
	static readonly uint intKeyInv = (uint)longKeyInv;

	static ulong newKey()
	{
		byte[] b = new byte[8];
		random.NextBytes(b);
		return BitConverter.ToUInt64(b, 0) | 1;
	}

	/// <summary>
	/// The inverse of an odd number mod 2^64 (Newton's iteration; also the inverse mod 2^32).
	/// </summary>
	static ulong inverse(ulong a)
	{
		ulong x = a;
		for (int i = 0; i < 5; i++)
		{
			x = unchecked(x * (2 - a * x));
		}
		return x;
	}

	public static int int2Bio(int v)
	{
		return unchecked((int)((uint)v * intKey));
	}

	public static int bio2Int(int v)
	{
		return unchecked((int)((uint)v * intKeyInv));
	}

	public static long Long2Bio(long v)
	{
		return unchecked((long)((ulong)v * longKey));
	}

	public static long bio2Long(long v)
	{
		return unchecked((long)((ulong)v * longKeyInv));
	}

	/// <summary>
	/// A random int from min up to but not including max; min when the range is empty (callers
	/// pick from lists that can be empty, e.g. NextInt(0, count - 1)).
	/// </summary>
	public static int NextInt(int min, int max)
	{
		return max <= min ? min : random.Next(min, max);
	}

	public static bool NextBool()
	{
		return random.Next(2) == 0;
	}

	/// <summary>
	/// The number in s (surrounding spaces allowed), or 0 for null, empty or non-numeric text.
	/// </summary>
	public static int stringToInt(this string s)
	{
		int v;
		return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
	}

	public static long stringToLong(this string s)
	{
		long v;
		return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
	}

	/// <summary>
	/// v's text left-padded with '0' to len characters, e.g. (7, 5) gives "00007".
	/// </summary>
	public static string nStrForLen(object v, int len)
	{
		return v.ToString().PadLeft(len, '0');
	}
}
