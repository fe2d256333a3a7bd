using System;

/// <summary>
/// Time helpers. nowMS/afterSec are a plain local clock in milliseconds of file time (since 1601),
/// compared only with each other and with DateTime.ToFileTime()/10000 values; they are not
/// Utl.nowMS, the server-synced clock. The ToTime* methods turn milliseconds into short texts.
/// </summary>
public static class DateEx
{
	public static long nowMS()
	{
		return DateTime.Now.ToFileTime() / 10000;
	}

	public static long afterSec(int sec)
	{
		return nowMS() + sec * 1000L;
	}

	/// <summary>
	/// A time left in its two largest units, e.g. "2d 3h", "1h 20m", "4m 5s", "45s".
	/// </summary>
	public static string ToTime(long ms)
	{
		long s = secondsLeft(ms);
		if (s >= 86400)
		{
			return s / 86400 + "d " + s / 3600 % 24 + "h";
		}
		if (s >= 3600)
		{
			return s / 3600 + "h " + s / 60 % 60 + "m";
		}
		if (s >= 60)
		{
			return s / 60 + "m " + s % 60 + "s";
		}
		return s + "s";
	}

	/// <summary>
	/// A countdown in whole seconds, e.g. "20s".
	/// </summary>
	public static string ToTime2(long ms)
	{
		return secondsLeft(ms) + "s";
	}

	/// <summary>
	/// A countdown as hours:minutes:seconds, e.g. "26:04:09".
	/// </summary>
	public static string ToTime3(long ms)
	{
		long s = secondsLeft(ms);
		return string.Format("{0:00}:{1:00}:{2:00}", s / 3600, s / 60 % 60, s % 60);
	}

	/// <summary>
	/// How long ago, in its largest whole unit, e.g. "2d", "3h", "5m", "10s".
	/// </summary>
	public static string ToTimeCost(long ms)
	{
		long s = Math.Max(0, ms / 1000);
		if (s >= 86400)
		{
			return s / 86400 + "d";
		}
		if (s >= 3600)
		{
			return s / 3600 + "h";
		}
		if (s >= 60)
		{
			return s / 60 + "m";
		}
		return s + "s";
	}

	public static string format(DateTime dt, string fmt)
	{
		return dt.ToString(fmt);
	}

	// Whole seconds left, rounded up so a timer shows 0s only when it has run out.
	static long secondsLeft(long ms)
	{
		return ms <= 0 ? 0 : (ms + 999) / 1000;
	}
}
