/*
 * Models a player's island, holding resources, ship units, the grid of dock cells, heroes, skills
 * and alliance data, and converts it to and from a nested Hashtable. ToMap flattens each child
 * through its own ToMap and keeps only cells with a building gid. parse rebuilds the children
 * through their parse methods, recreates every empty cell from the grid size of
 * SIsland.self.gridRoot and adds placeholder heroes, so instance and parse both need that grid set
 * up first. The lookup members rescan ships or layoutOfDock on every call.
 */
using System.Collections;

//玩家岛屿
public class DBIsland {

	//乐观锁
	public long _version;

	//头像
	public int icon;

	//名字
	public string name = string.Empty;

	//等级
	private int _lev;
	public int lev{
		get{ return NumEx.bio2Int(_lev); }
		set{ this._lev = NumEx.int2Bio(value); }
	}

	public int uid;//玩家ID

	//金钱数
	private long _gold;
	public long gold{
		get{ return NumEx.bio2Long(_gold); }
		set{ this._gold = NumEx.Long2Bio(value); }
	}
	//油量
	private long _oil;
	public long oil{
		get{ return NumEx.bio2Long(_oil); }
		set{ this._oil = NumEx.Long2Bio(value); }
	}

	//船坞信息
	public ArrayList ships = new ArrayList();

	//石油码头布局信息
	public Hashtable layoutOfDock;

	//英雄信息
	public Hashtable heros = new Hashtable ();

	//技能信息
	public Hashtable skills;

	//上一次处理敌方侦察机的时间
	private long _lastProcObsTime;
	public long lastProcObsTime{
		get{ return NumEx.bio2Long(_lastProcObsTime); }
		set{ this._lastProcObsTime = NumEx.Long2Bio(value); }
	}
    
	//联盟ID
	public string allianceID;

	//联盟名称
	public string allianceName;

	//标识符
	private int _allianceFlag;
	public int allianceFlag{
		get{ return NumEx.bio2Int(_allianceFlag); }
		set{ this._allianceFlag = NumEx.int2Bio(value); }
	}

	//离开联盟的时间，只要离开联盟+10天，才可以重新加入一个联盟，-1为无限制
	private long _leaveAllianceTime;
	public long leaveAllianceTime{
		get{ return NumEx.bio2Long(_leaveAllianceTime); }
		set{ this._leaveAllianceTime = NumEx.Long2Bio(value); }
	}
    
	public DBIsland(){
		lev = 0;
		gold = 0;
		oil = 0;
	}

    /// <summary>
    /// Builds a starter island: every grid index gets an empty cell, then a fixed set of indexes is
    /// replaced with built cells whose gIndex equals their key.
    /// </summary>
    public static DBIsland instance( ){
		DBIsland island=new DBIsland ();
		island.icon=1;
		island.name="船长的码头";
		island.uid=1;
		island.lev=3;
		island.oil=1000;
		island.gold=1000;
		island.layoutOfDock = new Hashtable ();
		for (int i=0; i<SIsland.self.gridRoot.numCols*SIsland.self.gridRoot.numRows; i++) {
			island.layoutOfDock[i] = new DBIslandGridCell();
		}
		island.layoutOfDock[496] = DBIslandGridCell.instance(1,496,1);
		island.layoutOfDock[676] = DBIslandGridCell.instance(2,676,1);
		island.layoutOfDock[620] = DBIslandGridCell.instance(3,620,1);
		island.layoutOfDock[550] = DBIslandGridCell.instance(4,550,2);
		island.layoutOfDock[347] = DBIslandGridCell.instance(6,347,1);
		island.layoutOfDock[472] = DBIslandGridCell.instance(7,472,1);

		island.layoutOfDock[218] = DBIslandGridCell.instance(9,218,7);
		island.layoutOfDock[319] = DBIslandGridCell.instance(9,319,7);
		island.layoutOfDock[329] = DBIslandGridCell.instance(9,329,7);
		return island;
	}

	/**
	 * 获取可以编队的战舰
	 */
	public ArrayList getShipsByBID(int bid){
		// Merges the units on building bid by gid. The first unit of each gid is copied through
		// ToMap and parse, so adding num to the copy leaves ships unchanged; units (gid 10, num 3)
		// and (gid 10, num 2) give one entry with num 5. Utl.sortMapValByKey turns the merged
		// values into the result, and a null ships gives an empty list.
		ArrayList ships_=new ArrayList ();
		if (ships == null) {
			return ships_;
		}
		lock (this.ships) {
			int count=this.ships.Count;
            DBIslandUnit unit = null;
			DBIslandUnit unitClone = null;
			Hashtable map=new Hashtable ();
			for (int i=0; i<count; i++) {
				unit=(DBIslandUnit)this.ships[i];
				if (unit.bid == bid) {
					if(map[unit.gid]==null){
						map[unit.gid]=DBIslandUnit.parse(unit.ToMap());
					}else{
						unitClone=(DBIslandUnit)map[unit.gid];
						unitClone.num+=unit.num;
						map[unit.gid]=unitClone;
					}
				}
			}
			ships_=Utl.sortMapValByKey(map);
			map.Clear();
			map=null;
            
		}
		return ships_;
	}

	/// <summary>
	/// Sums num over the units matching both bid and shipGid without copying them, giving 0 when
	/// none match.
	/// </summary>
	public int getShipNumbyBID(int shipGid, int bid){
		int num = 0;
		int len = this.ships.Count;
		DBIslandUnit unit = null;
		for (int i = 0; i < len; i++) {
			unit = (DBIslandUnit)this.ships[i];
			if(unit.bid == bid && unit.gid == shipGid){
				num += unit.num;
			}
		}
		return num;
	}

	public Hashtable ToMap ()
	{
		Hashtable map = new Hashtable ();
		map ["_version"] = _version;
		map ["icon"] = this.icon;
		map ["name"] = this.name;
		map ["lev"] = this.lev;
		map ["uid"] = this.uid;
		map ["gold"] = this.gold;
		map ["oil"] = this.oil;

		ArrayList list = new ArrayList ();
		if (ships != null) {
			foreach (DBIslandUnit gUnit in this.ships) {
				list.Add (gUnit.ToMap ());
			}
		}
		map ["ships"] = list;

		// Only non-null cells with gid above 0 are written; parse recreates the empty ones.
		Hashtable dict = new Hashtable ();
		foreach (DictionaryEntry entry in this.layoutOfDock) {
			if(entry.Value == null || ((DBIslandGridCell)entry.Value).gid <= 0)continue;
			dict [entry.Key] = ((DBIslandGridCell)entry.Value).ToMap ();
		}
		map ["layoutOfDock"] = dict;
		// skills goes in as the same Hashtable object, while ships, cells and heroes are converted
		// to new maps.
		map ["skills"] = this.skills;
		
		map ["lastProcObsTime"] = this.lastProcObsTime;
		
		if (heros != null) {
			Hashtable heroMap = new Hashtable ();
			foreach (DictionaryEntry entry in heros) {
				heroMap [entry.Key] = ((DBHero)entry.Value).ToMap ();
			}

			map ["heros"] = heroMap;
		} else {
			map ["heros"] = new Hashtable ();
		}

		return map;
	}

	public static DBIsland parse (Hashtable map)
	{
		if (map == null) {
			return null;
		}
		DBIsland di = new DBIsland ();
		// These are direct casts: _version must be a boxed long, icon, lev and uid boxed ints, and
		// name a string or null, or these lines throw.
		di._version = (long)map ["_version"];
		di.icon = (int)map ["icon"];
		di.name = (string)map ["name"];
		di.lev = (int)map ["lev"];
		di.uid = (int)map ["uid"];
		di.gold = MapEx.getLong (map, "gold");
		di.oil = MapEx.getLong (map, "oil");

		ArrayList temp = MapEx.getList (map, "ships");
		di.ships = new ArrayList ();
		if (temp != null) {
			foreach (Hashtable tmp in temp) {
				di.ships.Add (DBIslandUnit.parse (tmp));
			}
		}

		//服务器每次大的修改后，会导致岛屿上的网格的数量发生变化，重新为岛屿格送网格。
		Hashtable dock = (Hashtable)map ["layoutOfDock"];
		// Empty cells up to numCols*numRows are created first and the saved cells are laid over
		// them by key, so the grid size follows the current gridRoot rather than the saved data;
		// dock must not be null.
		di.layoutOfDock = new Hashtable ();
		for (int i=0; i<SIsland.self.gridRoot.numCols*SIsland.self.gridRoot.numRows; i++) {
			di.layoutOfDock[i] = new DBIslandGridCell();
		}
		foreach (DictionaryEntry entry in dock) {
			DBIslandGridCell gridCell=DBIslandGridCell.parse((Hashtable)entry.Value);
			// isFree is recomputed here: a cell with gid 0 or less is free, whatever flag was
			// saved.
			gridCell.isFree=gridCell.gid<=0?true:false;
			di.layoutOfDock[entry.Key]=gridCell;
		}

		di.skills = MapEx.getMap (map, "skills");
		di.skills = di.skills == null ? new Hashtable () : di.skills;

		di.lastProcObsTime = MapEx.getLong (map, "lastProcObsTime");

		Hashtable heros = MapEx.getMap (map, "heros");
		di.heros = new Hashtable ();
		if (heros != null) {
			foreach (DictionaryEntry entry in heros) {
				di.heros [entry.Key] = DBHero.parse ((Hashtable)entry.Value);
			}
		}

		// Each gid in DBGIDS.heros that has a level-1 DBCFWarUnit entry but no saved hero gets a
		// NeedBuy placeholder.
		for (int i=0; i<DBGIDS.heros.Length; i++) {
			int heroGid=DBGIDS.heros[i];
			if (DBCFWarUnit.getbyGIDAndLev(heroGid,1) == null) continue;
			if (di.heros [heroGid] == null) {
				DBHero dbHero = new DBHero ();
				dbHero.gid = heroGid;
				dbHero.state = DBHero.NeedBuy;
				di.heros [heroGid] = dbHero;
			}
		}

		return di;
	}

	/// <summary>
	/// Returns the first cell with gid 1 in the table's enumeration order, or null; TechCenter does
	/// the same for gid 2.
	/// </summary>
	public DBIslandGridCell Headquarters {
		get{
			ArrayList gridCells=new ArrayList();
			DBIslandGridCell gridCell_=null;
			gridCells.AddRange(this.layoutOfDock.Values);
			foreach (DBIslandGridCell gridCell in gridCells) {
				if(gridCell.gid==1){
					gridCell_=gridCell;
					break;
				}
			}
			gridCells.Clear();
			gridCells=null;
			return gridCell_;
		}
	}

	public DBIslandGridCell TechCenter {
		get{
			ArrayList gridCells=new ArrayList();
			DBIslandGridCell gridCell_=null;
			gridCells.AddRange(this.layoutOfDock.Values);
			foreach (DBIslandGridCell gridCell in gridCells) {
				if(gridCell.gid==2){
					gridCell_=gridCell;
					break;
				}
			}
			gridCells.Clear();
			gridCells=null;
			return gridCell_;
		}
	}

	/// <summary>
	/// With no gid-2 cell, or one whose features are null, this returns a fresh
	/// DBBuildingFeatureTech that is not stored on the cell, so changes to it are lost; a feature
	/// of another class makes the cast throw.
	/// </summary>
	public DBBuildingFeatureTech TechCenterFeature {
		get{
			if(TechCenter==null){
				return new DBBuildingFeatureTech();
			}
			object buildingFeatures=TechCenter.buildingFeatures;
			buildingFeatures=buildingFeatures==null?new DBBuildingFeatureTech():buildingFeatures;
			return (DBBuildingFeatureTech)buildingFeatures;
		}
	}
}
