/*
 * Builds an in-memory table of 64 achievement and daily-task records and keeps it in one static
 * list shared by the whole process. Callers run init before reading datas. init checks isInited
 * first, so later calls return at once and the list is not filled a second time. Each block
 * creates a new DBAchevement, sets its fields, and appends it, so list order follows id order from
 * 1 to 64. Records 1 to 33 have Type 1 and come in three tiers per GID; records 34 to 64 have Type
 * 2 and are driven by the NeedBuilding, ShipGid and TaskFinshValues fields instead.
 */
using System;
using System.Collections;
/// <summary>
/// The table lives only in static members. Instances carry no state, so the empty constructor below
/// has nothing to set up, and the data is reached through the class name rather than through an
/// object.
/// </summary>
public class DBCFAchevementData
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DBCFAchevementData"/> class.
	/// </summary>
public DBCFAchevementData ()
	{
	}
	/// <summary>
	/// Shared list of DBAchevement records, empty until init runs. It is an untyped ArrayList, so
	/// every element comes back as object and must be cast to DBAchevement before its fields can be
	/// read. init appends in id order, so if nothing else has added to the list first, the record
	/// with id n sits at index n - 1; for example, id 34, the first Type 2 record, lands at index
	/// 33.
	/// </summary>
	public static ArrayList datas = new ArrayList();	
	/// <summary>
	/// Becomes true only on the last line of init, after all 64 records are in the list. While it
	/// is false, a call to init fills the list; once it is true, further calls add nothing.
	/// Clearing datas without also setting this back to false would leave the list empty, because
	/// init would then return at once.
	/// </summary>
	public static bool isInited = false;
	
	/// <summary>
	/// Fills datas with the full table in one pass. There is no reset or partial load here, and no
	/// lookup helper: it only appends, so reading a record by id means scanning datas or using the
	/// id - 1 index rule described on the list.
	/// </summary>
	public static void init()
	{
		// Duplicate guard. Without this early return, a second call would append another 64
		// records after the first 64. A scan for the first match on id would still find the
		// original, but index-based reads and counts of records per GID would double.
		if(isInited)
			return;
		// One local reference is reused for every record. Each block assigns a fresh instance
		// before setting fields, so a record already added to datas is not changed by the
		// assignments that follow. Dropping a "new" line would make the next block overwrite the
		// previous record and add the same object twice.
		DBAchevement data = null;
		
	//以下为DBAchevement表的信息以 【 data = new DBAchevement(); 】为开始 

		//玩家升级金库 守财奴
	data = new DBAchevement();
	
		// Ids 1 to 33 are Type 1 and form eleven groups keyed by GID, three tiers each. In this
		// group the goal sits in BuildingGID 11 with BuildingLevel 2, which matches the
		// description of upgrading the vault to level 2, and the other requirement fields stay 0.
		data.id					=	1;	
		data.Type					=	1;
		data.GID					=	1;
		data.Name					=	"守财奴";
		data.NameKey				=	"Nscrooge";
		data.Description			=	"升级金库到2级";
		data.DesKey				=	"Dscrooge1";
		// Every Type 1 group pays Exp 10, 100 and 1000 across its three tiers. Diamond differs by
		// group; for this vault group it is 2, 5 and 10 across ids 1 to 3.
		data.Exp					=	10;
		data.Diamond				=	2;
		data.BuildingGID			=	11;
		data.BuildingLevel		=	2;
		// Every block writes the same full field list, with 0 in each field the goal does not use.
		// This keeps all records uniform, so a reader can find the goal of any record by looking
		// for its non-zero requirement fields.
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The second vault tier has the same GID, Name and NameKey as id 1. Only DesKey, the
		// rewards and BuildingLevel change, so the three tiers can be told apart only by id,
		// DesKey or the level target (2, 5, 10).
		data.id					=	2;	
		data.Type					=	1;
		data.GID					=	1;
		data.Name					=	"守财奴";
		data.NameKey				=	"Nscrooge";
		data.Description			=	"升级金库到5级";
		data.DesKey				=	"Dscrooge2";
		data.Exp					=	100;
		data.Diamond				=	5;
		data.BuildingGID			=	11;
		data.BuildingLevel		=	5;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The last vault tier. BuildingLevel 10 is the highest target in this group, and its Exp
		// of 1000 is the top of the shared Type 1 Exp ladder.
		data.id					=	3;	
		data.Type					=	1;
		data.GID					=	1;
		data.Name					=	"守财奴";
		data.NameKey				=	"Nscrooge";
		data.Description			=	"升级金库到10级";
		data.DesKey				=	"Dscrooge3";
		data.Exp					=	1000;
		data.Diamond				=	10;
		data.BuildingGID			=	11;
		data.BuildingLevel		=	10;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	
		//此任务对应玩家在副本中赢得星星 电脑终结者
	data = new DBAchevement();
	
		// Star group, GID 2. The goal is carried only in Star, with targets 10, 50 and 100 across
		// ids 4 to 6, while BuildingGID and BuildingLevel go back to 0.
		data.id					=	4;	
		data.Type					=	1;
		data.GID					=	2;
		data.Name					=	"电脑终结者";
		data.NameKey				=	"NAISlayer";
		data.Description			=	"在副本中赢得10颗星";
		data.DesKey				=	"DAISlayer1";
		data.Exp					=	10;
		// From this group on, the first two tiers of every Type 1 group pay 5 and 10 Diamond. The
		// third tier varies from 20 to 100 depending on the group.
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	10;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle Star tier raises Star from 10 to 50. Exp and Diamond also step up together,
		// to 100 and 10.
		data.id					=	5;	
		data.Type					=	1;
		data.GID					=	2;
		data.Name					=	"电脑终结者";
		data.NameKey				=	"NAISlayer";
		data.Description			=	"在副本中赢得50颗星";
		data.DesKey				=	"DAISlayer2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	50;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The top Star tier needs 100 stars and pays 1000 Exp and 20 Diamond.
		data.id					=	6;	
		data.Type					=	1;
		data.GID					=	2;
		data.Name					=	"电脑终结者";
		data.NameKey				=	"NAISlayer";
		data.Description			=	"在副本中赢得100颗星";
		data.DesKey				=	"DAISlayer3";
		data.Exp					=	1000;
		data.Diamond				=	20;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	100;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
		
		//玩家升级主基地 任务 你的基地真壮观
	data = new DBAchevement();
	
		// Main-base group, GID 3. It uses BuildingGID 1 with BuildingLevel 3, 5 and 8 across ids 7
		// to 9, the same two fields the vault group uses with BuildingGID 11.
		data.id					=	7;	
		data.Type					=	1;
		data.GID					=	3;
		data.Name					=	"你的基地真壮观";
		data.NameKey				=	"Nupbase";
		data.Description			=	"升级主基地到3级";
		data.DesKey				=	"Dupbase1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	1;
		data.BuildingLevel		=	3;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle main-base tier changes only BuildingLevel (3 to 5), DesKey and the rewards,
		// following the same tier layout as the vault group.
		data.id					=	8;	
		data.Type					=	1;
		data.GID					=	3;
		data.Name					=	"你的基地真壮观";
		data.NameKey				=	"Nupbase";
		data.Description			=	"升级主基地到5级";
		data.DesKey				=	"Dupbase2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	1;
		data.BuildingLevel		=	5;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The top main-base tier targets BuildingLevel 8, lower than the vault's top target of 10,
		// so the groups do not share one level scale.
		data.id					=	9;	
		data.Type					=	1;
		data.GID					=	3;
		data.Name					=	"你的基地真壮观";
		data.NameKey				=	"Nupbase";
		data.Description			=	"升级主基地到8级";
		data.DesKey				=	"Dupbase3";
		data.Exp					=	1000;
		data.Diamond				=	20;
		data.BuildingGID			=	1;
		data.BuildingLevel		=	8;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
		
		//玩家抢夺客机到20000金币 金币抢劫者
	data = new DBAchevement();
	
		// Gold group, GID 4. The targets 20000, 1000000 and 100000000 sit in Gold only. Each tier
		// is a much larger step than the one before it: the second is 50 times the first and the
		// third is 100 times the second.
		data.id					=	10;	
		data.Type					=	1;
		data.GID					=	4;
		data.Name					=	"金币抢劫者";
		data.NameKey				=	"NGoldrobbery";
		data.Description			=	"抢夺20000金";
		data.DesKey				=	"DGoldrobbery1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	20000;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle gold tier needs 1000000 gold. Its Exp and Diamond rewards match the middle
		// tier of the star group.
		data.id					=	11;	
		data.Type					=	1;
		data.GID					=	4;
		data.Name					=	"金币抢劫者";
		data.NameKey				=	"NGoldrobbery";
		data.Description			=	"抢夺1000000金";
		data.DesKey				=	"DGoldrobbery2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	1000000;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		data.id					=	12;	
		data.Type					=	1;
		data.GID					=	4;
		data.Name					=	"金币抢劫者";
		data.NameKey				=	"NGoldrobbery";
		data.Description			=	"抢夺100000000金";
		data.DesKey				=	"DGoldrobbery3";
		data.Exp					=	1000;
		data.Diamond				=	20;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		// 100000000 is the largest literal in the table, so whatever type Gold has must be able to
		// hold at least this value for the assignment to compile.
		data.Gold					=	100000000;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	//玩家抢夺客机到20000石油 垄断石油
	data = new DBAchevement();
	
		// The oil group uses GID 6. No record in this table has GID 5, so a lookup for GID 5 finds
		// nothing.
		data.id					=	13;	
		data.Type					=	1;
		data.GID					=	6;
		data.Name					=	"垄断石油";
		data.NameKey				=	"NOilrobbery";
		data.Description			=	"抢夺20000石油";
		data.DesKey				=	"DOilrobbery1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		// Oil targets are 20000, 250000 and 1000000 across ids 13 to 15, held in Oil with Gold at
		// 0. Wood is 0 in every record of this table.
		data.Oil					=	20000;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle oil tier needs 250000 oil. That is a smaller step from the first tier (20000)
		// than the gold group takes between its first two tiers.
		data.id					=	14;	
		data.Type					=	1;
		data.GID					=	6;
		data.Name					=	"垄断石油";
		data.NameKey				=	"NOilrobbery";
		data.Description			=	"抢夺250000石油";
		data.DesKey				=	"DOilrobbery2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	250000;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The top oil tier needs 1000000 oil, one hundredth of the top gold target.
		data.id					=	15;	
		data.Type					=	1;
		data.GID					=	6;
		data.Name					=	"垄断石油";
		data.NameKey				=	"NOilrobbery";
		data.Description			=	"抢夺1000000石油";
		data.DesKey				=	"DOilrobbery3";
		data.Exp					=	1000;
		data.Diamond				=	20;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	1000000;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	//玩家升级建筑解锁新舰船 军事威慑
	data = new DBAchevement();
	
		// Unit-unlock group, GID 7. The goal is stated as a building level, BuildingGID 3 at
		// levels 2, 4 and 6, rather than through a ship field, so ShipGid stays 0 for all three
		// tiers.
		data.id					=	16;	
		data.Type					=	1;
		data.GID					=	7;
		data.Name					=	"军事威慑";
		data.NameKey				=	"NUnitunlock";
		data.Description			=	"解锁炮艇";
		data.DesKey				=	"DUDituDlock1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	3;
		data.BuildingLevel		=	2;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The second unlock tier raises BuildingLevel on the same building 3 from 2 to 4. As in
		// every Type 1 group, the Description text names the goal while the numeric fields hold
		// the check values.
		data.id					=	17;	
		data.Type					=	1;
		data.GID					=	7;
		data.Name					=	"军事威慑";
		data.NameKey				=	"NUnitunlock";
		data.Description			=	"解锁重型劫掠船";
		data.DesKey				=	"DUDituDlock2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	3;
		data.BuildingLevel		=	4;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The third unlock tier targets BuildingLevel 6. Reaching it also meets the two lower
		// targets, since all three are levels of the same building.
		data.id					=	18;	
		data.Type					=	1;
		data.GID					=	7;
		data.Name					=	"军事威慑";
		data.NameKey				=	"NUnitunlock";
		data.Description			=	"解锁地狱飞艇";
		data.DesKey				=	"DUDituDlock3";
		data.Exp					=	1000;
		data.Diamond				=	20;
		data.BuildingGID			=	3;
		data.BuildingLevel		=	6;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
		
		//玩家双方在pvp对战中获得奖杯数 战士的荣耀
	data = new DBAchevement();
	
		// Trophy group, GID 8. The goal sits in Cup, with targets 75, 750 and 1250 across ids 19
		// to 21.
		data.id					=	19;	
		data.Type					=	1;
		data.GID					=	8;
		data.Name					=	"战士的荣耀";
		data.NameKey				=	"NGlory";
		data.Description			=	"在对战中获得75奖杯";
		data.DesKey				=	"DGlory1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	75;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle trophy tier is ten times the first tier, at 750 cups.
		data.id					=	20;	
		data.Type					=	1;
		data.GID					=	8;
		data.Name					=	"战士的荣耀";
		data.NameKey				=	"NGlory";
		data.Description			=	"在对战中获得750奖杯";
		data.DesKey				=	"DGlory2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	750;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		data.id					=	21;	
		data.Type					=	1;
		data.GID					=	8;
		data.Name					=	"战士的荣耀";
		data.NameKey				=	"NGlory";
		data.Description			=	"在对战中获得1250奖杯";
		data.DesKey				=	"DGlory3";
		data.Exp					=	1000;
		// The third trophy tier pays 45 Diamond, above the 20 paid by the third tier of most
		// groups.
		data.Diamond				=	45;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	1250;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
		
		//在pvp对战中摧毁几座对方主基地 嘿，你的基地不见了 (摧毁建筑id固定1
	data = new DBAchevement();
	
		// Destroy-base group, GID 9. DBuildingID gives the building kind and DBuildingNum the
		// count, so 1 and 10 read as ten destructions of building 1. The later tiers raise only
		// DBuildingNum, to 100 and then 2000.
		data.id					=	22;	
		data.Type					=	1;
		data.GID					=	9;
		data.Name					=	"嘿，你的基地不见了";
		data.NameKey				=	"NDestroybase";
		data.Description			=	"在对战中摧毁10座敌方主基地";
		data.DesKey				=	"DDestroybase1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	1;
		data.DBuildingNum			=	10;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle destroy tier keeps DBuildingID 1 and raises the count to 100.
		data.id					=	23;	
		data.Type					=	1;
		data.GID					=	9;
		data.Name					=	"嘿，你的基地不见了";
		data.NameKey				=	"NDestroybase";
		data.Description			=	"在对战中摧毁100座敌方主基地";
		data.DesKey				=	"DDestroybase2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	1;
		data.DBuildingNum			=	100;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		data.id					=	24;	
		data.Type					=	1;
		data.GID					=	9;
		data.Name					=	"嘿，你的基地不见了";
		data.NameKey				=	"NDestroybase";
		data.Description			=	"在对战中摧毁2000座敌方主基地";
		data.DesKey				=	"DDestroybase3";
		data.Exp					=	1000;
		// The top destroy tier needs a count of 2000 and pays 50 Diamond.
		data.Diamond				=	50;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	1;
		data.DBuildingNum			=	2000;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
		
		//玩家获得攻击胜利的次数 战无不胜
	data = new DBAchevement();
	
		// Attack-win group, GID 10. The goal sits in AttackWinNum only, with targets 25, 250 and
		// 5000 across ids 25 to 27.
		data.id					=	25;	
		data.Type					=	1;
		data.GID					=	10;
		data.Name					=	"战无不胜";
		data.NameKey				=	"NWinAttack";
		data.Description			=	"赢得25次进攻";
		data.DesKey				=	"DWiDAttack1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	25;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle attack tier needs 250 wins, ten times the first tier.
		data.id					=	26;	
		data.Type					=	1;
		data.GID					=	10;
		data.Name					=	"战无不胜";
		data.NameKey				=	"NWinAttack";
		data.Description			=	"赢得250次进攻";
		data.DesKey				=	"DWiDAttack2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	250;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The top attack tier needs 5000 wins, twenty times the middle tier, while its Diamond
		// reward stays at 20.
		data.id					=	27;	
		data.Type					=	1;
		data.GID					=	10;
		data.Name					=	"战无不胜";
		data.NameKey				=	"NWinAttack";
		data.Description			=	"赢得5000次进攻";
		data.DesKey				=	"DWiDAttack3";
		data.Exp					=	1000;
		data.Diamond				=	20;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	5000;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
		
		//玩家获得防御胜利的次数 固若金汤
	data = new DBAchevement();
	
		// Defense-win group, GID 11. The goal sits in DefenseWinNum, with targets 10, 250 and 5000
		// across ids 28 to 30.
		data.id					=	28;	
		data.Type					=	1;
		data.GID					=	11;
		data.Name					=	"固若金汤";
		data.NameKey				=	"NWinDefense";
		data.Description			=	"成功防御10次攻击";
		data.DesKey				=	"DWiDDefeDse1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	10;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle defense tier needs 250 successful defenses.
		data.id					=	29;	
		data.Type					=	1;
		data.GID					=	11;
		data.Name					=	"固若金汤";
		data.NameKey				=	"NWinDefense";
		data.Description			=	"成功防御250次攻击";
		data.DesKey				=	"DWiDDefeDse2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	250;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		data.id					=	30;	
		data.Type					=	1;
		data.GID					=	11;
		data.Name					=	"固若金汤";
		data.NameKey				=	"NWinDefense";
		data.Description			=	"成功防御5000次攻击";
		data.DesKey				=	"DWiDDefeDse3";
		data.Exp					=	1000;
		// This tier pays 100 Diamond, the largest Diamond reward of any record in the table.
		data.Diamond				=	100;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	1003;
		data.DBuildingNum			=	25;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	5000;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
		
		//玩家成功摧毁敌方迫击炮 大炮？还是炮灰？(需要建筑类型3门迫击炮
	data = new DBAchevement();
	
		// Mortar group, GID 12. It uses the same DBuildingID and DBuildingNum pair as GID 9, here
		// with building 1003 and counts of 25, 500 and 5000 across ids 31 to 33.
		data.id					=	31;	
		data.Type					=	1;
		data.GID					=	12;
		data.Name					=	"大炮？还是炮灰？";
		data.NameKey				=	"NDestroyMotar";
		data.Description			=	"摧毁25门迫击炮";
		data.DesKey				=	"DDestroyMotar1";
		data.Exp					=	10;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	1003;
		data.DBuildingNum			=	25;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The middle mortar tier keeps DBuildingID 1003 and raises the count to 500.
		data.id					=	32;	
		data.Type					=	1;
		data.GID					=	12;
		data.Name					=	"大炮？还是炮灰？";
		data.NameKey				=	"NDestroyMotar";
		data.Description			=	"摧毁500门迫击炮";
		data.DesKey				=	"DDestroyMotar2";
		data.Exp					=	100;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	1003;
		data.DBuildingNum			=	500;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
	data = new DBAchevement();
	
		// The top mortar tier needs 5000 destructions and is the last Type 1 record. The next
		// record, id 34, is the first with Type 2.
		data.id					=	33;	
		data.Type					=	1;
		data.GID					=	12;
		data.Name					=	"大炮？还是炮灰？";
		data.NameKey				=	"NDestroyMotar";
		data.Description			=	"摧毁5000门迫击炮";
		data.DesKey				=	"DDestroyMotar3";
		data.Exp					=	1000;
		data.Diamond				=	20;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	1003;
		data.DBuildingNum			=	5000;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;
		datas.Add(data);
		
		//玩家制造10艘破浪级登陆艇
	data = new DBAchevement();
	
		// From here to the end, every record has Type 2 (ids 34 to 64). Description is
		// string.Empty for all of them, so Name, NameKey and DesKey are their only text fields,
		// and BuildingGID, Star, the resource fields and the win counts all stay 0.
		data.id					=	34;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	13;		//任务id
		data.Name					=	"每日任务：建造10艘破浪级登陆艇";
		data.NameKey				=	"Task1";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc1";
		// Ship tasks share GID 13 (ids 34 to 40). They differ only in ShipGid, the NeedBuildingLev
		// gate, the count in TaskFinshValues and the rewards, and each has its own NameKey, from
		// Task1 to Task7.
		data.Exp					=	10;
		data.Diamond				=	1;
		data.BuildingGID			=	0;		//建筑ID
		data.BuildingLevel		=	0;		//建筑等级
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		// The gate is the pair NeedBuildingGid and NeedBuildingLev. Across the ship tasks the
		// level rises 1, 2, 3, 4, 5, 6, 8 with id, so no ship task is gated at level 7.
		data.NeedBuildingGid		=	1;		//需要建筑makeship gid			
		data.NeedBuildingLev		=	1;		//需要建筑的等级
		// ShipGid picks which ship kind is counted. It is 1016 for id 34 and then 1009 to 1014 in
		// order for ids 35 to 40.
		data.ShipGid				=	1016;	//造船gid
		// Across GID 13 the counts are 10, 10, 20, 10, 10, 5, 5. A higher NeedBuildingLev
		// therefore does not always mean a larger count.
		data.TaskFinshValues		=	10;		//满足任务需要的值
		datas.Add(data);
	
		//玩家制造10艘狩猎级驱逐舰	
	data = new DBAchevement();
	
		// Same GID 13 as id 34, so GID alone does not identify a ship task. id, NameKey or ShipGid
		// does.
		data.id					=	35;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	13;	
		data.Name					=	"每日任务：建造10艘狩猎级驱逐舰";
		data.NameKey				=	"Task2";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc2";
		data.Exp					=	10;
		data.Diamond				=	1;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;		//需要建筑makeship gid			
		data.NeedBuildingLev		=	2;		//需要建筑的等级
		data.ShipGid				=	1009;
		data.TaskFinshValues		=	10;		//满足任务需要的值
		datas.Add(data);
		
		//玩家制造20艘贼鸥级飞艇	
	data = new DBAchevement();
	
		data.id					=	36;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	13;	
		data.Name					=	"每日任务：建造20艘贼鸥级飞艇";
		data.NameKey				=	"Task3";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc3";
		// Exp and Diamond for the ship tasks run 10/1, 10/1, 20/2, 20/2, 30/3, 50/4, 60/5 over ids
		// 34 to 40, rising with the level gate rather than with the count.
		data.Exp					=	20;
		data.Diamond				=	2;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;		//需要建筑makeship gid			
		data.NeedBuildingLev		=	3;		//需要建筑的等级
		data.ShipGid				=	1010;
		// A count of 20 at gate level 3 is the largest count among the ship tasks.
		data.TaskFinshValues		=	20;		//满足任务需要的值
		datas.Add(data);
	
		//玩家制造10艘巨人级护卫舰	
	data = new DBAchevement();
	
		data.id					=	37;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	13;	
		data.Name					=	"每日任务：建造10艘巨人级护卫舰";
		data.NameKey				=	"Task4";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc4";
		data.Exp					=	20;
		data.Diamond				=	2;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑makeship gid	
		data.NeedBuildingLev		=	4;	//需要建筑的等级
		data.ShipGid				=	1011;
		data.TaskFinshValues		=	10;	//满足任务需要的值
		datas.Add(data);
	
		//玩家制造10艘毁灭者自爆炸弹	
	data = new DBAchevement();
	
		data.id					=	38;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	13;	
		data.Name					=	"每日任务：建造10艘毁灭者自爆炸弹";
		data.NameKey				=	"Task5";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc5";
		data.Exp					=	30;
		data.Diamond				=	3;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑makeship gid
		data.NeedBuildingLev		=	5;	//需要建筑的等级
		data.ShipGid				=	1012;
		data.TaskFinshValues		=	10;	//满足任务需要的值
		datas.Add(data);
	
		//玩家制造5艘地狱飞艇 
	data = new DBAchevement();
	
		data.id					=	39;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	13;	
		data.Name					=	"每日任务：建造5艘地狱飞艇";
		data.NameKey				=	"Task6";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc6";
		data.Exp					=	50;
		data.Diamond				=	4;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑makeship gid
		data.NeedBuildingLev		=	6;	//需要建筑的等级
		data.ShipGid				=	1013;
		// The count drops to 5 for the level 6 and level 8 gates (ids 39 and 40) even though the
		// rewards keep rising.
		data.TaskFinshValues		=	5;	//满足任务需要的值
		datas.Add(data);
	
		//玩家制造5艘无畏级战列舰	
	data = new DBAchevement();
	
		data.id					=	40;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	13;	
		data.Name					=	"每日任务：建造5艘无畏级战列舰";
		data.NameKey				=	"Task7";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc7";
		data.Exp					=	60;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑makeship gid
		data.NeedBuildingLev		=	8;	//需要建筑的等级
		data.ShipGid				=	1014;
		data.TaskFinshValues		=	5;	//满足任务需要的值
		datas.Add(data);
		
		//玩家打劫商船5次
	data = new DBAchevement();
	
		// Merchant-raid task, GID 14, is the only record with that GID. Its NeedBuildingGid and
		// NeedBuildingLev are 0, so unlike every other Type 2 record it has no building gate.
		data.id					=	41;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	14;	
		data.Name					=	"每日任务：成功打劫5次商船";
		data.NameKey				=	"Task8";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc8";
		data.Exp					=	20;
		data.Diamond				=	1;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	0;
		data.NeedBuildingLev		=	0;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	5;	//满足任务需要的值
		datas.Add(data);
		
		//玩家掠夺玩家5次
	data = new DBAchevement();
	
		// Plunder tasks, GID 15, ids 42 to 49, all share NameKey Task9 and DesKey TaskDesc9. Only
		// Name, the level gate, the count and the rewards differ, so keying on NameKey or DesKey
		// alone cannot tell these eight apart.
		data.id					=	42;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	15;	
		data.Name					=	"每日任务：掠夺玩家5次";
		data.NameKey				=	"Task9";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc9";
		// Rewards rise one step per gate level: Exp 20, 30, 40, 50, 60, 70, 80, 90 and Diamond 1,
		// 1, 2, 3, 4, 5, 6, 7 over ids 42 to 49.
		data.Exp					=	20;
		data.Diamond				=	1;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		// The gate and the count move together: TaskFinshValues is NeedBuildingLev + 3. For
		// example, level 2 needs 5 plunders, level 5 (id 45) needs 8, and level 9 (id 49) needs
		// 12.
		data.NeedBuildingLev		=	2;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	5;	//满足任务需要的值
		datas.Add(data);
		
		//玩家掠夺玩家6次
	data = new DBAchevement();
	
		data.id					=	43;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	15;	
		data.Name					=	"每日任务：掠夺玩家6次";
		data.NameKey				=	"Task9";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc9";
		data.Exp					=	30;
		data.Diamond				=	1;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		// For level 3, 3 + 3 gives a count of 6, matching the 6 in this record's Name.
		data.NeedBuildingLev		=	3;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	6;	//满足任务需要的值
		datas.Add(data);
		
		//玩家掠夺玩家7次
	data = new DBAchevement();
	
		data.id					=	44;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	15;	
		data.Name					=	"每日任务：掠夺玩家7次";
		data.NameKey				=	"Task9";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc9";
		data.Exp					=	40;
		data.Diamond				=	2;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	4;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	7;	//满足任务需要的值
		datas.Add(data);
		
		//玩家掠夺玩家8次
	data = new DBAchevement();
	
		data.id					=	45;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	15;	
		data.Name					=	"每日任务：掠夺玩家8次";
		data.NameKey				=	"Task9";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc9";
		data.Exp					=	50;
		data.Diamond				=	3;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	5;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	8;	//满足任务需要的值
		datas.Add(data);
		
		//玩家掠夺玩家9次
	data = new DBAchevement();
	
		data.id					=	46;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	15;	
		data.Name					=	"每日任务：掠夺玩家9次";
		data.NameKey				=	"Task9";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc9";
		data.Exp					=	60;
		data.Diamond				=	4;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	6;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	9;	//满足任务需要的值
		datas.Add(data);
		
		//玩家掠夺玩家10次
	data = new DBAchevement();
	
		data.id					=	47;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	15;	
		data.Name					=	"每日任务：掠夺玩家10次";
		data.NameKey				=	"Task9";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc9";
		data.Exp					=	70;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	7;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	10;	//满足任务需要的值
		datas.Add(data);
		
		//玩家掠夺玩家11次
	data = new DBAchevement();
	data.id					=	48;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	15;	
		data.Name					=	"每日任务：掠夺玩家11次";
		data.NameKey				=	"Task9";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc9";
		data.Exp					=	80;
		data.Diamond				=	6;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	8;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	11;	//满足任务需要的值
		datas.Add(data);
		
		//玩家掠夺玩家12次
	data = new DBAchevement();
	
		data.id					=	49;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	15;	
		data.Name					=	"每日任务：掠夺玩家12次";
		data.NameKey				=	"Task9";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc9";
		data.Exp					=	90;
		data.Diamond				=	7;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		// Gate level 9 is the highest in the table. GID 15 covers every level from 2 to 9 exactly
		// once.
		data.NeedBuildingLev		=	9;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	12;	//满足任务需要的值
		datas.Add(data);

		//玩家强化宠物1次
	data = new DBAchevement();
	
		// Pet-upgrade tasks, GID 16, ids 50 to 56, are gated at levels 3 to 9, one record per
		// level. Their counts in TaskFinshValues are 1, 2, 3, 3, 4, 4, 5.
		data.id					=	50;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	16;	
		data.Name					=	"每日任务：强化宠物1次";
		data.NameKey				=	"Task10";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc10";
		// Exp runs 100, 200, 300, 400, 600, 600, 800 and Diamond runs 2 to 8, one more per step,
		// over ids 50 to 56.
		data.Exp					=	100;
		data.Diamond				=	2;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	3;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	1;	//满足任务需要的值
		datas.Add(data);
		
		//玩家强化宠物1次
	data = new DBAchevement();
	
		data.id					=	51;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	16;	
		data.Name					=	"每日任务：强化宠物1次";
		data.NameKey				=	"Task10";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc10";
		data.Exp					=	200;
		data.Diamond				=	3;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	4;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	2;	//满足任务需要的值
		datas.Add(data);
		
		//玩家强化宠物1次
	data = new DBAchevement();
	
		data.id					=	52;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	16;	
		data.Name					=	"每日任务：强化宠物1次";
		data.NameKey				=	"Task10";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc10";
		data.Exp					=	300;
		data.Diamond				=	4;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	5;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	3;	//满足任务需要的值
		datas.Add(data);
		
		//玩家强化宠物1次
	data = new DBAchevement();
	
		data.id					=	53;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	16;	
		data.Name					=	"每日任务：强化宠物1次";
		data.NameKey				=	"Task10";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc10";
		data.Exp					=	400;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	6;
		data.ShipGid				=	0;
		// Ids 52 and 53 share the count 3 but differ in gate level (5 and 6) and in rewards.
		data.TaskFinshValues		=	3;	//满足任务需要的值
		datas.Add(data);
		
		//玩家强化宠物2次
	data = new DBAchevement();
	
		data.id					=	54;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	16;	
		data.Name					=	"每日任务：强化宠物2次";
		data.NameKey				=	"Task10";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc10";
		data.Exp					=	600;
		data.Diamond				=	6;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	7;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	4;	//满足任务需要的值
		datas.Add(data);
		
		//玩家强化宠物2次
	data = new DBAchevement();
	
		data.id					=	55;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	16;	
		data.Name					=	"每日任务：强化宠物2次";
		data.NameKey				=	"Task10";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc10";
		data.Exp					=	600;
		data.Diamond				=	7;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	8;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	4;	//满足任务需要的值
		// Ids 54 and 55 share the count 4 and the Exp of 600. Only the gate level and Diamond (6
		// and 7) set them apart.
		datas.Add(data);
		
		//玩家强化宠物4次
	data = new DBAchevement();
	
		data.id					=	56;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	16;	
		data.Name					=	"每日任务：强化宠物4次";
		data.NameKey				=	"Task10";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc10";
		data.Exp					=	800;
		data.Diamond				=	8;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	9;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	5;	//满足任务需要的值
		datas.Add(data);
		
		//当天完成所有任务 
	data = new DBAchevement();
	
		// Daily-completion tasks, GID 17, ids 57 to 64. TaskFinshValues is 0 and no other
		// requirement field is set, so the goal is carried only by GID 17 and the Name. The eight
		// records differ only by NeedBuildingLev (2 to 9) and rewards.
		data.id					=	57;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	17;	
		data.Name					=	"每日任务：当天完成所有任务";
		data.NameKey				=	"Task11";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc11";
		// Rewards follow the gate exactly: Exp = 1000 × (NeedBuildingLev − 1) and Diamond = 5 ×
		// (NeedBuildingLev − 1). Level 2 gives 1000 and 5, and level 9 (id 64) gives 8000 and 40.
		data.Exp					=	1000;
		data.Diamond				=	5;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		// For each level from 2 to 9 there is exactly one GID 17 record and one GID 15 record,
		// both gated on NeedBuildingGid 1 at that level.
		data.NeedBuildingLev		=	2;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;	//满足任务需要的值
		datas.Add(data);
		
		//当天完成所有任务 
	data = new DBAchevement();
	
		data.id					=	58;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	17;	
		data.Name					=	"每日任务：当天完成所有任务";
		data.NameKey				=	"Task11";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc11";
		data.Exp					=	2000;
		data.Diamond				=	10;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	3;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;	//满足任务需要的值
		datas.Add(data);
		
		//当天完成所有任务 
	data = new DBAchevement();
	
		data.id					=	59;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	17;	
		data.Name					=	"每日任务：当天完成所有任务";
		data.NameKey				=	"Task11";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc11";
		data.Exp					=	3000;
		data.Diamond				=	15;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	4;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;	//满足任务需要的值
		datas.Add(data);
		
		//当天完成所有任务 
	data = new DBAchevement();
	
		data.id					=	60;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	17;	
		data.Name					=	"每日任务：当天完成所有任务";
		data.NameKey				=	"Task11";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc11";
		data.Exp					=	4000;
		data.Diamond				=	20;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	5;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;	//满足任务需要的值
		datas.Add(data);
		
		//当天完成所有任务 
	data = new DBAchevement();
	
		data.id					=	61;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	17;	
		data.Name					=	"每日任务：当天完成所有任务";
		data.NameKey				=	"Task11";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc11";
		data.Exp					=	5000;
		data.Diamond				=	25;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	6;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;	//满足任务需要的值
		datas.Add(data);
		
		//当天完成所有任务 
	data = new DBAchevement();
	
		data.id					=	62;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	17;	
		data.Name					=	"每日任务：当天完成所有任务";
		data.NameKey				=	"Task11";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc11";
		data.Exp					=	6000;
		data.Diamond				=	30;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	7;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;	//满足任务需要的值
		datas.Add(data);
		
		//当天完成所有任务 
	data = new DBAchevement();
	
		data.id					=	63;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	17;	
		data.Name					=	"每日任务：当天完成所有任务";
		data.NameKey				=	"Task11";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc11";
		data.Exp					=	7000;
		data.Diamond				=	35;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	8;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;	//满足任务需要的值
		datas.Add(data);
		
		//当天完成所有任务 
	data = new DBAchevement();
	
		data.id					=	64;	
		data.Type					=	2;		//1 副本成就 2 日常任务
		data.GID					=	17;	
		data.Name					=	"每日任务：当天完成所有任务";
		data.NameKey				=	"Task11";
		data.Description			=	string.Empty;
		data.DesKey				=	"TaskDesc11";
		data.Exp					=	8000;
		data.Diamond				=	40;
		data.BuildingGID			=	0;
		data.BuildingLevel		=	0;
		data.Star					=	0;
		data.Gold					=	0;
		data.Wood					=	0;
		data.Oil					=	0;
		data.Cup					=	0;
		data.DBuildingID			=	0;
		data.DBuildingNum			=	0;
		data.AttackWinNum			=	0;
		data.DefenseWinNum		=	0;
		data.NeedBuildingGid		=	1;	//需要建筑
		data.NeedBuildingLev		=	9;
		data.ShipGid				=	0;
		data.TaskFinshValues		=	0;	//满足任务需要的值
		datas.Add(data);
	

		
		// Set only after the last record is added. If any step between the guard and here threw,
		// this flag would stay false, and the next init call would append a full set again on top
		// of the records already added.
		isInited =true;
	}
}
