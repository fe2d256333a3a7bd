/*
 * NProducte.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NProducte 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Production entry; pid and gid share keys with NPlayer.pid and NReward.gid.
	/// </summary>
	public class NProducte{
		#region		constants
			/// <summary>
			/// Type id for this class; must stay unique.
			/// </summary>
			public const int _CID = -186644540;
		#endregion
		
		#region		fields
			public int pid ;
		
			public int gid ;
		
			public int building_id ;
		
			public int num ;
		
		#endregion
		
		#region		constructors
		public NProducte(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// The four keys must be distinct and must match those in parse.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(110987, pid); // Number...
		 		_map.Add(102338, gid); // Number...
		 		_map.Add(-1417153914, building_id); // Number...
		 		_map.Add(109446, num); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// Null map gives null rather than an empty entry.
			/// </summary>
			public static  NProducte parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NProducte vo = new NProducte();
				
				 vo.pid = newMap.getInt(110987); // Number...
		 		 vo.gid = newMap.getInt(102338); // Number...
		 		 vo.building_id = newMap.getInt(-1417153914); // Number...
		 		 vo.num = newMap.getInt(109446); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
