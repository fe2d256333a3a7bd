/*
 * Looks up headquarters level records in the DBCFHeadquartersLevsData table, and each method calls
 * init first so the table is filled on first use. Records are found by ID, by GID together with
 * Lev, or collected for one GID. getMaxLev reduces that collection to its highest level.
 */
using System.Collections;

public class DBCFHeadquartersLevs
{
	public DBCFHeadquartersLevs(){}
	public static DBHeadquartersLevs getbyID(int id)
	{
		DBCFHeadquartersLevsData.init();
		DBHeadquartersLevs dBHeadquartersLevs=null;
		for(int i=0;i<DBCFHeadquartersLevsData.datas.Count;i++){
			dBHeadquartersLevs=(DBHeadquartersLevs)DBCFHeadquartersLevsData.datas[i];
			if(dBHeadquartersLevs.ID==id){
				return dBHeadquartersLevs;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the first record in list order whose GID and Lev both match, or null if there is
	/// none.
	/// </summary>
	public static DBHeadquartersLevs getbyGIDAndLev(int gid,int lev)
	{
		DBCFHeadquartersLevsData.init();
		DBHeadquartersLevs dBHeadquartersLevs=null;
		for(int i=0;i<DBCFHeadquartersLevsData.datas.Count;i++){
			dBHeadquartersLevs=(DBHeadquartersLevs)DBCFHeadquartersLevsData.datas[i];
			if(dBHeadquartersLevs.GID==gid&&dBHeadquartersLevs.Lev==lev){
				return dBHeadquartersLevs;
			}
		}
		return null;
	}
	public static ArrayList getbyGID(int gid)
	{
		DBCFHeadquartersLevsData.init();
		ArrayList arrayList=new ArrayList();
		for(int i=0;i<DBCFHeadquartersLevsData.datas.Count;i++){
			DBHeadquartersLevs dBHeadquartersLevs=(DBHeadquartersLevs)DBCFHeadquartersLevsData.datas[i];
			if(dBHeadquartersLevs.GID==gid){
				arrayList.Add(dBHeadquartersLevs);
			}
		}
		return arrayList;
	}
	public static int getMaxLev(int gid)
	{
		DBCFHeadquartersLevsData.init();
		ArrayList arrayList=getbyGID(gid);
		// A GID with no records gives 0. For levels 1, 3 and 2 the loop gives 3. Because max
		// starts at 0, a group whose levels are all negative also gives 0.
		if(arrayList.Count==0){
			return 0;
		}
		int max=0;
		foreach(DBHeadquartersLevs b in arrayList){
			max = b.Lev>max?b.Lev:max;
		}
		return max;
	}
}
