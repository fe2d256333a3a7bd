/*
 * Holds a fixed in-memory table of nine level rows, with IDs and levels 0 to 8, and looks rows up
 * by ID or by level. The first lookup or init call fills the static datas list, and the isInited
 * flag stops later calls from adding the rows again. The gold target rises by 300 per level from
 * 600 to 2700, then 3500 at level 8. Obstacles go from 20 to 55. The time limit goes from 3 to 10
 * minutes, then 15 at level 8.
 */
using System;
using System.Collections;

public class DBCFLevCfg
{

    public static ArrayList datas = new ArrayList();

    public static Boolean isInited = false;
    public static void init()
    {
        if (isInited)
        {
            return;
        }

        DBLevCfg data = null;
		data = new DBLevCfg ();
		data.ID = 0;
		data.Lev = 0;
		data.NeedGold = 600;
		data.ObsNum = 20;
		data.TimeLimitM = 3;
		data.ShipId = 0;
		data.NextShipId = 1;
		datas.Add(data);

		data = new DBLevCfg ();
		data.ID = 1;
		data.Lev = 1;
		data.NeedGold = 900;
		data.ObsNum = 20;
		data.TimeLimitM = 4;
		data.ShipId = 1;
		data.NextShipId = 2;
		datas.Add(data);

		data = new DBLevCfg ();
		data.ID = 2;
		data.Lev = 2;
		data.NeedGold = 1200;
		data.ObsNum = 25;
		data.TimeLimitM = 5;
		data.ShipId = 2;
		data.NextShipId = 3;
		datas.Add(data);

		data = new DBLevCfg ();
		data.ID = 3;
		data.Lev = 3;
		data.NeedGold = 1500;
		data.ObsNum = 30;
		data.TimeLimitM = 6;
		data.ShipId = 3;
		data.NextShipId = 4;
		datas.Add(data);

		data = new DBLevCfg ();
		data.ID = 4;
		data.Lev = 4;
		data.NeedGold = 1800;
		data.ObsNum = 35;
		data.TimeLimitM = 7;
		data.ShipId = 4;
		data.NextShipId = 5;
		datas.Add(data);

		data = new DBLevCfg ();
		data.ID = 5;
		data.Lev = 5;
		data.NeedGold = 2100;
		data.ObsNum = 40;
		data.TimeLimitM = 8;
		data.ShipId = 5;
		data.NextShipId = 6;
		datas.Add(data);

		data = new DBLevCfg ();
		data.ID = 6;
		data.Lev = 6;
		data.NeedGold = 2400;
		data.ObsNum = 45;
		data.TimeLimitM = 9;
		data.ShipId = 6;
		data.NextShipId = 7;
		datas.Add(data);

		data = new DBLevCfg ();
		data.ID = 7;
		data.Lev = 7;
		data.NeedGold = 2700;
		data.ObsNum = 50;
		data.TimeLimitM = 10;
		data.ShipId = 7;
		data.NextShipId = 8;
		datas.Add(data);

		data = new DBLevCfg ();
		data.ID = 8;
		data.Lev = 8;
		data.NeedGold = 3500;
		data.ObsNum = 55;
		data.TimeLimitM = 15;
		data.ShipId = 8;
		// The top level points its next ship back to 0.
		data.NextShipId = 0;
		datas.Add(data);

isInited = true;
    }

	/// <summary>
	/// Scans the list in order and returns the first row whose ID matches, or null if none does; ID
	/// equals Lev in every row, so getbyID(3) and getbyLev(3) return the same row.
	/// </summary>
	public static DBLevCfg getbyID(int id) {
		if (!isInited) {
			init ();
		}
		DBLevCfg data = null;
		for (int i = 0; i < datas.Count; i++) {
			data = (DBLevCfg)datas [i];
			if (data.ID == id) {
				return data;
			}
		}
		return null;
	}

/// <summary>
/// Same scan keyed on Lev, used by SExplorePlayer.mAttr; for example getbyLev(3) gives NeedGold
/// 1500, ObsNum 30 and TimeLimitM 6, a 360-second round, while a level outside 0 to 8 gives null.
/// </summary>
public static DBLevCfg getbyLev(int lev) {
		if (!isInited) {
			init ();
		}
		DBLevCfg data = null;
		for (int i = 0; i < datas.Count; i++) {
			data = (DBLevCfg)datas [i];
			if (data.Lev == lev) {
				return data;
			}
		}
		return null;
	}

}
