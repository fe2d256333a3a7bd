/*
 * Read helpers over DBCFShieldData's list, each calling init first so the list is filled before it
 * is searched or returned.
 */
using System.Collections;


public class DBCFShield
{
	public DBCFShield()
	{
	}
	
	public static DBShield getbyID(int id){
		DBCFShieldData.init();
		DBShield shield = null;
		for(int i = 0; i < DBCFShieldData.datas.Count; i++){
			shield = (DBShield)DBCFShieldData.datas[i];
			if(shield.ID == id){
				return shield;
			}
		}
		return null;
	}
	
	public static ArrayList getAll(){
		DBCFShieldData.init();
		// Returns the shared list itself, so any change a caller makes shows up in later lookups.
		return DBCFShieldData.datas;
	}
	
}
