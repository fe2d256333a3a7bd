/*
 * Provides the same lookups for magic records held in DBCFMagicData. Each method calls init first,
 * then scans the list in order and matches by ID, by GID and Lev, or by GID alone. getMaxLev
 * returns the highest Lev in a group, or 0 when the group has no records.
 */
using UnityEngine;
using System.Collections;

public class DBCFMagic {
	public DBCFMagic()
	{
		
	}
	public static DBMagic getbyID(int id)
	{
		DBCFMagicData.init();
		DBMagic dBMagic=null;
		for(int i=0;i<DBCFMagicData.datas.Count;i++){
			dBMagic=(DBMagic)DBCFMagicData.datas[i];
			if(dBMagic.ID==id){
				return dBMagic;
			}
		}
		return null;
	}
	public static DBMagic getbyGIDAndLev(int gid,int lev)
	{
		DBCFMagicData.init();
		DBMagic dBMagic=null;
		for(int i=0;i<DBCFMagicData.datas.Count;i++){
			dBMagic=(DBMagic)DBCFMagicData.datas[i];
			if(dBMagic.GID==gid&&dBMagic.Lev==lev){
				return dBMagic;
			}
		}
		return null;
	}
	public static ArrayList getbyGID(int gid)
	{
		DBCFMagicData.init();
		ArrayList arrayList=new ArrayList();
		for(int i=0;i<DBCFMagicData.datas.Count;i++)
		{
			DBMagic dBMagic=(DBMagic)DBCFMagicData.datas[i];
			if(dBMagic.GID==gid){
				arrayList.Add(dBMagic);
			}
		}
		return arrayList;
	}
	public static int getMaxLev(int gid)
	{
		// getbyGID also calls init. After the first call, init returns at once.
		DBCFMagicData.init();
		ArrayList arrayList=getbyGID(gid);
		if(arrayList.Count==0){
			return 0;
		}
		int max=0;
		foreach(DBMagic b in arrayList){
			max = b.Lev > max ? b.Lev : max;
		}
		return max;
	}
}
