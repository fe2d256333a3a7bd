/*
 * Describes one cell of the island grid: its index, the building placed on it, that building's
 * state, level and cooldown, and a feature object whose class depends on the building gid. ToMap
 * and parse convert the cell to and from a Hashtable, and they write or read the feature under key
 * tx for gid 2, 3, 4 and 5 only.
 */
using System.Collections;

public class DBIslandGridCell{

	//建筑物ID--岛上格子的编号
	private int _bid;
	public int bid{
		get{ return NumEx.bio2Int(_bid); }
		set{ this._bid = NumEx.int2Bio(value); }
	}
	//网格ID--岛上网格的顺序号
	private int _gIndex;
	public int gIndex{
		get{ return NumEx.bio2Int(_gIndex); }
		set{ this._gIndex = NumEx.int2Bio(value); }
	}

	//state 网格状态，1表示建筑物处于正常状态，2表示建筑物正处于升级状态，
	//3表示建筑物正处于造兵状态 4表示建筑物正处于造兵cd中 5表示建筑物正处于造兵升级中 6表示建筑物正处于解锁状态 7表示建筑物正处于解锁cd中 8表示建筑物正处于升级cd中
	private int _state;
	public int state{
		get{ return NumEx.bio2Int(_state); }
		set{ this._state = NumEx.int2Bio(value); }
	}

	//是否空闲 true就是空闲
	public bool isFree;

	//type 1表示工厂 2表示预研船坞 3表示打捞船坞 4表示研究中心 5表示人才公寓 6表示物资库 7苦力房 8城墙 9障碍物
	private int _type;
	public int type{
		get{ return NumEx.bio2Int(_type); }
		set{ this._type = NumEx.int2Bio(value); }
	}

	//建筑物的id
	private int _gid;
	public int gid{
		get{ return NumEx.bio2Int(_gid); }
		set{ this._gid = NumEx.int2Bio(value); }
	}
	//建筑物的等级
	private int _lev;
	public int lev{
		get{ return NumEx.bio2Int(_lev); }
		set{ this._lev = NumEx.int2Bio(value); }
	}

	//cd剩余时间 毫秒
	public long endCooldownMS;

	//建筑物特性，根据gid区分
	public object buildingFeatures;

	public DBIslandGridCell(){
		gIndex = 0;
		this.isFree = true;
		bid = 0;
		state = 0;
		type = 0;
		gid = 0;
		lev = 0;
		endCooldownMS = 0;
	}

	/// <summary>
	/// Builds an occupied cell at level 1 and state 1, with gid taken from id; bid stays 0 and
	/// buildingFeatures stays null.
	/// </summary>
	public static DBIslandGridCell instance (int id,int index,int type)
	{
		DBIslandGridCell gridcell = new DBIslandGridCell ();
		gridcell.gIndex = index;
		gridcell.isFree=false;
		gridcell.type=type;
		gridcell.gid=id;
		gridcell.lev=1;
		gridcell.state=1;
		return gridcell;
	}
	 
	public Hashtable ToMap ()
	{
		Hashtable map = new Hashtable (   );
		map ["bid"] = bid;
		map ["gIndex"] = gIndex;
		map ["state"] = state;
		map ["isFree"] = isFree;
		map ["type"] = type;
		map ["gid"] = gid;
		map ["lev"] = lev;
		map ["endCooldownMS"] = endCooldownMS;
		// Serializing a gid-1 cell also clears its buildingFeatures. For gid 2, 3, 4 and 5, a null
		// feature is written as a fresh default of the matching class, and a feature of any other
		// class makes the cast throw; every other gid writes tx as null.
		switch(gid){
		case 1:
			buildingFeatures=null;
			break;
		case 2:
			if(buildingFeatures==null){
				map ["tx"] = (new DBBuildingFeatureTech ()).ToMap ();
			}else{
				map ["tx"] = ((DBBuildingFeatureTech)buildingFeatures).ToMap ();
			}
			break;
		case 4:
		case 5:
			if(buildingFeatures==null){
				map ["tx"] = (new DBBuildingFeatureRes ()).ToMap ();
			}else{
				map ["tx"] = ((DBBuildingFeatureRes)buildingFeatures).ToMap ();
			}
			break;
		case 3:
			if(buildingFeatures==null){
				map ["tx"] = (new DBBuildingFeatureArsenal ()).ToMap ();
			}else{
				map ["tx"] = ((DBBuildingFeatureArsenal)buildingFeatures).ToMap ();
			}
			break;
		default:
			map ["tx"] = null;
			break;
		}
		return map;
	}

	public static DBIslandGridCell parse (Hashtable map)
	{
		if (map == null) {
			return null;
		}
		DBIslandGridCell gridCell=new DBIslandGridCell();
		gridCell.bid = MapEx.getInt (map, "bid");
		gridCell.gIndex = MapEx.getInt (map, "gIndex");
		gridCell.state = MapEx.getInt (map, "state");
		// isFree is cast directly, so the map must hold it as a boxed bool.
		gridCell.isFree = (bool)map ["isFree"];
		gridCell.type = MapEx.getInt (map, "type");
		gridCell.gid = MapEx.getInt (map, "gid");
		gridCell.lev = MapEx.getInt (map, "lev");
		gridCell.endCooldownMS = MapEx.getLong (map, "endCooldownMS");
		// This mirrors ToMap: the feature class is chosen from gid, and a null result from the
		// feature parse becomes a fresh default. Cells with gid 2 to 5 therefore always come back
		// with a feature, and all others come back with null.
		switch(gridCell.gid){
		case 2:
			gridCell.buildingFeatures=DBBuildingFeatureTech.parse((Hashtable)map ["tx"]);
			gridCell.buildingFeatures=gridCell.buildingFeatures==null?new DBBuildingFeatureTech():gridCell.buildingFeatures;
			break;
		case 4:
		case 5:
			gridCell.buildingFeatures=DBBuildingFeatureRes.parse((Hashtable)map ["tx"]);
			gridCell.buildingFeatures=gridCell.buildingFeatures==null?new DBBuildingFeatureRes():gridCell.buildingFeatures;
			break;
		case 3:
			gridCell.buildingFeatures=DBBuildingFeatureArsenal.parse((Hashtable)map ["tx"]);
			gridCell.buildingFeatures=gridCell.buildingFeatures==null?new DBBuildingFeatureArsenal():gridCell.buildingFeatures;
			break;
		default:
			gridCell.buildingFeatures=null;
			break;
		}
		return gridCell;
	}

}
