// Stands in for NGUI 2.x's Localization and UILocalize: the language files are text assets in the
// data folder (Resources/<language>), lines of "key = value".
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
	static Localization mInstance;

	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	/// <summary>
	/// Made on first use, in the language chosen last time (kept in PlayerPrefs "Language"),
	/// English before any choice.
	/// </summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new Localization();
				mInstance.currentLanguage = PlayerPrefs.GetString("Language", "English");
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Setting it reads that language's file, remembers the choice and relabels the UILocalize
	/// components that are shown. Without a file every key reads as itself.
	/// </summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value)
			{
				return;
			}
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			mDictionary.Clear();
			TextAsset asset = Resources.Load(value) as TextAsset;
			if (asset != null)
			{
				load(asset.text);
			}
			UILocalize.relabelAll();
		}
	}

	/// <summary>
	/// The text for the key, or the key itself when there is none.
	/// </summary>
	public string Get(string key)
	{
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val))
		{
			return val;
		}
		return key;
	}

	/// <summary>
	/// Blank lines and lines starting with // are skipped; "\n" in a value is a line break; a later
	/// line for the same key wins.
	/// </summary>
	void load(string text)
	{
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line.StartsWith("//") || eq < 0)
			{
				continue;
			}
			string key = line.Substring(0, eq).Trim();
			mDictionary[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}
}

public class UILocalize : MonoBehaviour
{
	static readonly List<UILocalize> mShown = new List<UILocalize>();

	public string key;

	/// <summary>
	/// Puts the key's text on the label of this object, or makes it the sprite's name.
	/// </summary>
	public void Localize()
	{
		string val = Localization.instance.Get(key);
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null)
		{
			lbl.text = val;
			return;
		}
		UISprite sp = GetComponent<UISprite>();
		if (sp != null)
		{
			sp.spriteName = val;
		}
	}

	/// <summary>
	/// Shown again, it takes the current language.
	/// </summary>
	void OnEnable()
	{
		mShown.Add(this);
		if (!string.IsNullOrEmpty(key))
		{
			Localize();
		}
	}

	void OnDisable()
	{
		mShown.Remove(this);
	}

	internal static void relabelAll()
	{
		foreach (UILocalize loc in mShown.ToArray())
		{
			if (loc != null && !string.IsNullOrEmpty(loc.key))
			{
				loc.Localize();
			}
		}
	}
}
