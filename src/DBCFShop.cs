/*
 * Query helpers over DBCFShopData's list, each calling init first: getbyID returns the first
 * record with a matching ID or null, while getbyGID and getlistByType collect every matching
 * record into a new list.
 */
using System;
using System.Collections;

public class DBCFShop
{
	public DBCFShop()
	{
	}
	
	
	public static DBShop getbyID(int id){
		DBCFShopData.init();
		DBShop re =null;
		for(int i = 0; i < DBCFShopData.datas.Count; i++){
			re = (DBShop)DBCFShopData.datas[i];
			if(re.ID == id){
				return re;
			}
		}
		return null;
	}
	
	public static ArrayList getbyGID(int gid){
		DBCFShopData.init();
		// A new list on each call, empty when nothing matches; adding to or removing from it
		// leaves the shared list unchanged.
		ArrayList back = new ArrayList();
		for(int i = 0; i < DBCFShopData.datas.Count; i++){
			DBShop re = (DBShop)DBCFShopData.datas[i];
			if(re.GID == gid){
				back.Add(re);
			}
		}
		return back;
	}
	
	public static ArrayList getlistByType(int type){
		DBCFShopData.init();
		// Built the same way as in getbyGID, but matching on Type.
		ArrayList back = new ArrayList();
		for(int i = 0; i < DBCFShopData.datas.Count; i++){
			DBShop re = (DBShop)DBCFShopData.datas[i];
			if(re.Type == type){
				back.Add(re);
			}
		}
		return back;
	}
}
