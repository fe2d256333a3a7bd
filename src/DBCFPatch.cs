/// <summary>
/// Returns the first DBPatch in DBCFPatchData's list whose GID matches, after ensuring that list is
/// filled, otherwise null.
/// </summary>
public class DBCFPatch
{
	public DBCFPatch()
	{
	}
	
	public static DBPatch getByGid(int gid){
		DBCFPatchData.init();
		DBPatch back = null;
		int length = DBCFPatchData.datas.Count;
		for(int i = 0; i < length; i++)
		{
			back = (DBPatch)DBCFPatchData.datas[i];
			if(back.GID == gid)
			{
				return back;
			}
			back = null;
		}
		return back;
	}
}
