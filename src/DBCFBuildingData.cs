using UnityEngine;
using System.Collections;

public partial class DBCFBuildingData {
	public DBCFBuildingData() 
	{
		
	}
	
	/// <summary>
	/// Static, so one list is shared by every instance and caller.
	/// </summary>
	public static ArrayList datas = new ArrayList(); 
	/// <summary>
	/// Starts false.
	/// </summary>
	public static bool isInited = false;	
}
