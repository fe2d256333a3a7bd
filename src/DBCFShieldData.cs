/*
 * Fills a static list with three DBShield records the first time init runs; isInited then makes
 * later calls return immediately, so no record is ever appended twice.
 */
using System.Collections;


public class DBCFShieldData
{
	public DBCFShieldData()
	{
	}
	
	public static ArrayList datas = new ArrayList();
	public static bool isInited = false;
	
	public static void init()
	{
		if(isInited)
		{
			return;
		}
		DBShield d=null;
		d = new DBShield();
		d.ID = 1;
		d.Name = "一天护盾";
		d.NameKey = "DayShield";
		d.GID = 1;
		d.Icon = "icon_iconshield_1";
		// All three shields use this same cost type; only CostResValue differs: 80, 150 and 200.
		d.CostResType = "c";
		d.CostResValue = 80;
		d.WorkTime = 24;
		d.CDTime = 120;
		d.Desc = "DayShieldInfor";
		datas.Add(d);
		
		d = new DBShield();
		d.ID = 2;
		d.Name = "两天盾";
		d.NameKey = "TwoDayShield";
		d.GID = 2;
		d.Icon = "icon_iconshield_2";
		d.CostResType = "c";
		d.CostResValue = 150;
		d.WorkTime = 48;
		d.CDTime = 240;
		d.Desc = "TwoDayShieldInfor";
		datas.Add(d);
		
		d = new DBShield();
		d.ID = 3;
		d.Name = "四天护盾";
		d.NameKey = "WeekShield";
		d.GID = 3;
		d.Icon = "icon_iconshield_3";
		d.CostResType = "c";
		d.CostResValue = 200;
		// 24*4 gives 96, four times the first shield's WorkTime of 24.
		d.WorkTime = 24*4;
		d.CDTime = 840;
		d.Desc = "WeekShieldInfor";
		datas.Add(d);
		
		// Set only after all three records are added.
		isInited = true;
	}
}
