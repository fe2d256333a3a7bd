using UnityEngine;

/// <summary>
/// The game's settings and small counters in PlayerPrefs. Switches are stored as 1/0 and are on
/// until the player turns them off.
/// </summary>
public static class DBPrefs
{
	const string musicSwitch = "musicSwitch";
	const string soundEffSwitch = "soundEffSwitch";
	// The key NGUI's Localization reads its start-up language from, so the choice holds next run.
	const string language = "Language";
	const string playerOldLev = "playerOldLev";
	const string playerOpenBoxTimes = "playerOpenBoxTimes";

	public static int getInt(string key, int def)
	{
		return PlayerPrefs.GetInt(key, def);
	}

	public static void setInt(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
	}

	public static string getStr(string key, string def)
	{
		return PlayerPrefs.GetString(key, def);
	}

	public static void setStr(string key, string val)
	{
		PlayerPrefs.SetString(key, val);
	}

	public static bool getMusicSwitch()
	{
		return getInt(musicSwitch, 1) != 0;
	}

	public static void setMusicSwitch(bool on)
	{
		setInt(musicSwitch, on ? 1 : 0);
	}

	public static bool getSoundEffSwitch()
	{
		return getInt(soundEffSwitch, 1) != 0;
	}

	public static void setSoundEffSwitch(bool on)
	{
		setInt(soundEffSwitch, on ? 1 : 0);
	}

	/// <summary>
	/// "Chinese" or "English", the names of Localization's language files.
	/// </summary>
	public static void setLangauge(string lang)
	{
		setStr(language, lang);
	}

	/// <summary>
	/// The level the level-up popup was last shown for; a new player starts at level 1, which needs
	/// no popup.
	/// </summary>
	public static int getPlayerOldLev()
	{
		return getInt(playerOldLev, 1);
	}

	public static void setPlayerOldLev(int lev)
	{
		setInt(playerOldLev, lev);
	}

	/// <summary>
	/// How many treasure boxes the player has closed.
	/// </summary>
	public static int getPlayerOpenBoxTimes()
	{
		return getInt(playerOpenBoxTimes, 0);
	}

	public static void setPlayerOpenBoxTimes(int times)
	{
		setInt(playerOpenBoxTimes, times);
	}
}
