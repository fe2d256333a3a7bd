using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BIO2;
using UnityEngine;

/// <summary>
/// The game's general helpers: localized text, the server-synced clock, the byte encoding of
/// config numbers, resources, sounds, sprites, colours and a little geometry.
/// </summary>
public static class Utl
{
	/// <summary>
	/// The current language's text for key, or the key itself when the language has no entry (so
	/// text that is already localized passes through unchanged); "" for a null key.
	/// </summary>
	public static string getLocString(string key)
	{
		return key == null ? string.Empty : Localization.instance.Get(key);
	}

	/// <summary>
	/// A name's display length, checked against the name limits: a wide (CJK, Hangul, full-width)
	/// character counts 2, any other character 1.
	/// </summary>
	public static int getStringLen(string s)
	{
		int len = 0;
		foreach (char c in s)
		{
			len += c >= '\u2E80' ? 2 : 1;
		}
		return len;
	}

	/// <summary>
	/// This device's id for the guest login: made once and kept in the prefs, so the guest keeps
	/// the same account.
	/// </summary>
	public static string uuid()
	{
		string id = DBPrefs.getStr("uuid", string.Empty);
		if (id.Length == 0)
		{
			id = Guid.NewGuid().ToString("N");
			DBPrefs.setStr("uuid", id);
		}
		return id;
	}

	// Milliseconds from the local clock to the server's, set by adjustTime at login; 0 offline.
	static long timeOffset;

	/// <summary>
	/// The server's time in milliseconds since 0001-01-01 (DateTime ticks / 10000), the base of the
	/// absolute times the server sends (protectTime, deadTime, createTime ...).
	/// </summary>
	public static long nowMS()
	{
		return DateTime.Now.Ticks / 10000 + timeOffset;
	}

	/// <summary>
	/// nowMS as a DateTime: now().Ticks / 10000 == nowMS(), and its calendar day is comparable with
	/// new DateTime(ms * 10000) of any stored time.
	/// </summary>
	public static DateTime now()
	{
		return new DateTime(nowMS() * 10000);
	}

	/// <summary>
	/// Sets the clock to the server's time (in nowMS's units).
	/// </summary>
	public static void adjustTime(long serverTime)
	{
		timeOffset = serverTime - DateTime.Now.Ticks / 10000;
	}

	/// <summary>
	/// v in BIO2's int form: a tag byte, then 0, 1, 2 or 4 big-endian bytes. The form is fixed,
	/// since island skill counts are saved in it.
	/// </summary>
	public static byte[] int2Bio(int v)
	{
		MemoryStream s = new MemoryStream(5);
		B2OutputStream.writeInt(s, v);
		return s.ToArray();
	}

	/// <summary>
	/// The int in BIO2's int form; 0 for null (an unset field or a missing skill).
	/// </summary>
	public static int bio2Int(byte[] b)
	{
		if (b == null)
		{
			return 0;
		}
		Ref rf = new Ref();
		int v = B2InputStream.readInt(b, rf);
		if (rf.val == 0)
		{
			return v;
		}
		// byte2Int reads the rf.val bytes that follow the tag from index 0.
		byte[] payload = new byte[rf.val];
		Array.Copy(b, 1, payload, 0, rf.val);
		return B2InputStream.byte2Int(payload, rf);
	}

	/// <summary>
	/// v in BIO2's double form (a tag, then the 8 big-endian bytes of its bits): exact.
	/// </summary>
	public static byte[] Double2Bio(double v)
	{
		MemoryStream s = new MemoryStream(9);
		B2OutputStream.writeObject(s, v);
		return s.ToArray();
	}

	public static double bio2Double(byte[] b)
	{
		return b == null ? 0 : (double)B2InputStream.readObject(new MemoryStream(b));
	}

	/// <summary>
	/// The prefab at a Resources path, not instantiated; null when there is none.
	/// </summary>
	public static GameObject loadGobj(string path)
	{
		return Resources.Load(path) as GameObject;
	}

	/// <summary>
	/// A new instance of the prefab at a Resources path; null when there is none. The caller sets
	/// its parent, position and name.
	/// </summary>
	public static GameObject cloneRes(string path)
	{
		GameObject prefab = loadGobj(path);
		return prefab == null ? null : (GameObject)UnityEngine.Object.Instantiate(prefab);
	}

	// For each sound path, the times its started copies end.
	static Dictionary<string, List<float>> soundEnds = new Dictionary<string, List<float>>();

	/// <summary>
	/// Plays a sound effect (a Resources path) once when sound effects are on. No more than
	/// maxPlaying copies of one sound play at a time, so a volley of cannons does not pile up.
	/// </summary>
	public static void playSound(string path, float volume = 1f, int maxPlaying = 1)
	{
		if (!DBPrefs.getSoundEffSwitch())
		{
			return;
		}
		AudioClip clip = Resources.Load(path) as AudioClip;
		if (clip == null)
		{
			return;
		}
		List<float> ends;
		if (!soundEnds.TryGetValue(path, out ends))
		{
			ends = new List<float>();
			soundEnds[path] = ends;
		}
		ends.RemoveAll(end => end <= Time.time);
		if (ends.Count >= maxPlaying)
		{
			return;
		}
		ends.Add(Time.time + clip.length);
		NGUITools.PlaySound(clip, volume, 1f);
	}

	/// <summary>
	/// Loops a background track (a Resources path) on the main camera's audio source when music
	/// is on; the caller pauses and resumes that source.
	/// </summary>
	public static void playBackSound(string path)
	{
		if (!DBPrefs.getMusicSwitch())
		{
			return;
		}
		AudioSource source = Cfg.self.s_MainCamera.audio;
		source.clip = Resources.Load(path) as AudioClip;
		source.loop = true;
		source.Play();
	}

	/// <summary>
	/// Shows spriteName on sp at the sprite's own proportions, its longer side maxSize pixels, or,
	/// without maxSize, as long as sp's longer side was before.
	/// </summary>
	public static void setSpriteFit(UISprite sp, string spriteName, float maxSize = 0f)
	{
		Vector3 scale = sp.transform.localScale;
		float size = maxSize > 0f ? maxSize : Mathf.Max(scale.x, scale.y);
		sp.spriteName = spriteName;
		sp.MakePixelPerfect();
		scale = sp.transform.localScale;
		float longest = Mathf.Max(scale.x, scale.y);
		if (longest > 0f)
		{
			sp.transform.localScale = new Vector3(scale.x * size / longest, scale.y * size / longest, scale.z);
		}
	}

	/// <summary>
	/// A colour from 0..255 components; opaque when alpha is left out.
	/// </summary>
	public static Color newColor(float r, float g, float b, float a = 255f)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/// <summary>
	/// Draws the lines of a numRows x numCols grid of cellSize cells from origin, on the XZ plane at
	/// y = height, as child objects of parent.
	/// </summary>
	public static void drawGrid(Vector3 origin, int numRows, int numCols, float cellSize, Color color, Transform parent, float height)
	{
		float width = numCols * cellSize;
		float depth = numRows * cellSize;
		for (int i = 0; i <= numRows; i++)
		{
			float z = origin.z + i * cellSize;
			drawLine(new Vector3(origin.x, height, z), new Vector3(origin.x + width, height, z), color, parent);
		}
		for (int i = 0; i <= numCols; i++)
		{
			float x = origin.x + i * cellSize;
			drawLine(new Vector3(x, height, origin.z), new Vector3(x, height, origin.z + depth), color, parent);
		}
	}

	static Material lineMaterial;

	static void drawLine(Vector3 from, Vector3 to, Color color, Transform parent)
	{
		if (lineMaterial == null)
		{
			lineMaterial = new Material(Shader.Find("Particles/Alpha Blended"));
		}
		GameObject go = new GameObject("gridLine");
		go.transform.parent = parent;
		LineRenderer line = go.AddComponent<LineRenderer>();
		line.material = lineMaterial;
		line.SetColors(color, color);
		line.SetWidth(0.05f, 0.05f);
		line.SetVertexCount(2);
		line.SetPosition(0, from);
		line.SetPosition(1, to);
	}

	/// <summary>
	/// Turns tr at once to face dir; a zero dir leaves it as it is.
	/// </summary>
	public static void RotateTowards(Transform tr, Vector3 dir)
	{
		if (dir != Vector3.zero)
		{
			tr.rotation = Quaternion.LookRotation(dir);
		}
	}

	/// <summary>
	/// The direction from a to b in degrees, counter-clockwise from the +x axis.
	/// </summary>
	public static float calculateAngle(Vector2 a, Vector2 b)
	{
		return Mathf.Atan2(b.y - a.y, b.x - a.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The point at distance r from p in the direction angle (degrees, as calculateAngle gives).
	/// </summary>
	public static Vector2 calculateVector(Vector2 p, float r, float angle)
	{
		float rad = angle * Mathf.Deg2Rad;
		return p + new Vector2(Mathf.Cos(rad), Mathf.Sin(rad)) * r;
	}

	/// <summary>
	/// The world point under a screen point: what a ray from the camera hits, else where it meets
	/// the plane y = 0.
	/// </summary>
	public static Vector3 getClickObjPosition(Camera cam, Vector2 screenPos)
	{
		Ray ray = cam.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray.origin, ray.direction, out hit, float.MaxValue))
		{
			return hit.point;
		}
		if (ray.direction.y == 0f)
		{
			return new Vector3(ray.origin.x, 0f, ray.origin.z);
		}
		return ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
	}

	/// <summary>
	/// The map's values in ascending key order.
	/// </summary>
	public static ArrayList sortMapValByKey(Hashtable map)
	{
		ArrayList keys = new ArrayList(map.Keys);
		keys.Sort();
		ArrayList ret = new ArrayList();
		foreach (object key in keys)
		{
			ret.Add(map[key]);
		}
		return ret;
	}

	/// <summary>
	/// Switches the game mode. Explore mode shows the treasure-hunt world (its coin and hill roots
	/// and the explorer ship) in place of the island; any other mode shows the island.
	/// </summary>
	public static void chgGameMode(GameMode mode)
	{
		GlVar.gameMode = mode;
		bool explore = mode == GameMode.explore;
		NGUITools.SetActive(SExpCfg.self.gameObject, explore);
		NGUITools.SetActive(SExplorePlayer.self.gameObject, explore);
		NGUITools.SetActive(SIsland.self.gameObject, !explore);
	}
}
