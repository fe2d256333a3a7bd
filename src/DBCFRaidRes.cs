/// <summary>
/// Finds the DBRaidRes with the given ID in DBFCRaidResData's list after initializing it, returning
/// null when absent.
/// </summary>
public class DBCFRaidRes
{
	public DBCFRaidRes()
	{
	}
	
	
	public static DBRaidRes getbyID(int id){
		DBFCRaidResData.init();
		DBRaidRes re =null;
		for(int i = 0; i < DBFCRaidResData.datas.Count; i++){
			re = (DBRaidRes)DBFCRaidResData.datas[i];
			if(re.ID == id){
				return re;
			}
		}
		return null;
	}
}
