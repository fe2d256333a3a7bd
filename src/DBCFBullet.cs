/// <summary>
/// Returns the first bullet definition whose ID matches, filling the table first, or null.
/// </summary>
public class DBCFBullet
{
	public DBCFBullet(){}
	public static DBBullet getbyID(int id)
	{
		DBCFBulletData.init();
		DBBullet dBBullet=null;
		for(int i=0;i<DBCFBulletData.datas.Count;i++){
			dBBullet=(DBBullet)DBCFBulletData.datas[i];
			if(dBBullet.ID==id){
				return dBBullet;
			}
		}
		return null;
	}
}
