/*
 * Keeps daily counters in DBPrefs: a ship count per gid plus rob-ship, rob-player and
 * strengthen-pet tallies. The add methods read the current value and write back the sum. The
 * counters return to zero only when setLoginDate finds that the saved login falls on a different
 * calendar day from Utl.now().
 */
using UnityEngine;
using System;

public class DBPrefsTask {
	private const String loginDate = "loginDate";
	private const String robShipTimes = "robShipTimes";
	private const String robPlayerTimes = "robPlayerTimes";
	private const String strengthenPetTimes = "strengthenPetTimes";

	public static DateTime getLoginDate() {
		long val = DBPrefs.getStr (loginDate, string.Empty).stringToLong();
		// The stored number is read as milliseconds, at 10000 ticks per millisecond, so a stored
		// 1000 gives one second after 1 January of year 1.
		DateTime date = new DateTime (val * 10000);
		return date;
	}

	public static void setLoginDate(String val) {
		// This read must come before the write at the end, or the comparison would use the new
		// value instead of the last login.
		DateTime lastLogin = getLoginDate();
		DateTime now = Utl.now();
		Debug.Log("lastLogin=="+lastLogin+"       now="+now);
		// Calendar fields, not elapsed time, decide the reset, so a login at 23:59 followed by one
		// at 00:01 still resets the counters.
		if(lastLogin.Year != now.Year || lastLogin.Month != now.Month || lastLogin.Day != now.Day){
			for(int i =0; i < DBGIDS.Ships.Length; i ++)
				setShipNum(DBGIDS.Ships[i], 0);
			setRobShipTimes(0);
			setRobPlayerTimes(0);
			setStrengthenPetTimes(0);
		}
		DBPrefs.setStr (loginDate, val);
	}

	public static void addShip(int gid, int num) {
		int hasNum = getShipNum (gid);
		setShipNum (gid, hasNum + num);
	}
	public static int getShipNum(int gid) {
		string key = "ship_" + gid;
		return DBPrefs.getInt (key, 0);
	}
	public static void setShipNum(int gid, int num) {
		string key = "ship_" + gid;
		DBPrefs.setInt (key, num);
	}

	public static void addRobShipTimes(int num) {
		int hasNum = getRobShipTimes ();
		setRobShipTimes (hasNum + num);
	}
	public static int getRobShipTimes() {
		return DBPrefs.getInt (robShipTimes, 0);
	}
	public static void setRobShipTimes(int val) {
		DBPrefs.setInt (robShipTimes, val);
	}

	public static void addRobPlayerTimes(int num = 1) {
		int hasNum = getRobPlayerTimes ();
		setRobPlayerTimes (hasNum + num);
	}
	public static int getRobPlayerTimes() {
		return DBPrefs.getInt (robPlayerTimes, 0);
	}
	public static void setRobPlayerTimes(int val) {
		DBPrefs.setInt (robPlayerTimes, val);
	}

	public static void addStrengthenPetTimes(int num) {
		int hasNum = getStrengthenPetTimes ();
		setStrengthenPetTimes (hasNum + num);
	}
	public static int getStrengthenPetTimes() {
		return DBPrefs.getInt (strengthenPetTimes, 0);
	}
	public static void setStrengthenPetTimes(int val) {
		DBPrefs.setInt (strengthenPetTimes, val);
	}
}
