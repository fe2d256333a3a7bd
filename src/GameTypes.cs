/*
 * Declares general callback delegates, small game enums and short string codes for resource and
 * currency types.
 */
using UnityEngine;

public delegate void AICallback(object obj);
public delegate void DelegateWithNoneParam();
public delegate void InitCellDelegate(GameObject cell, object content);

public enum AlertSize
{
	SmallAlert = 0,
	BigAlert = 1,
}

public enum GameMode
{
	normal = 0,
	fight = 1,
	arena = 2,
	playback = 3,
	visit = 4,
	explore = 5,
}

public enum SExpType
{
	hill = 0,
	gold = 1,
}

public enum State
{
	idle = 0,
	pathFinding = 1,
	attack = 2,
}

public enum TalkingDir
{
	left = 0,
	right = 1,
}

/// <summary>
/// These are compile-time constants, so callers embed the values when built; changing one means
/// rebuilding every assembly that uses it.
/// </summary>
public static class ResType
{
	public const string Gold = "g";
	public const string Oil = "o";
	public const string Gem = "c";
	public const string Builder = "b";
	public const string Box = "x";
	public const string RMB = "rmb";
	public const string USD = "usd";
	public const string ND91 = "91Dou";
	public const string VND = "vnd";
	public const string DIAN = "dian";
}
