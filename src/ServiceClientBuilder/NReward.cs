/*
 * NReward.cs
 * Created on:2014年09月19日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NReward 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Reward entry with five int fields, all read and written by the same keys.
	/// </summary>
	public class NReward{
		#region		constants
			/// <summary>
			/// Type id under key -1.
			/// </summary>
			public const int _CID = -1344648931;
		#endregion
		
		#region		fields
			public int type ;
		
			public int val ;
		
			public int gid ;
		
			public int lvl ;
		
			public int bcid ;
		
		#endregion
		
		#region		constructors
		public NReward(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// val uses key 116513, the same key the single-value wrappers use.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(3575610, type); // Number...
		 		_map.Add(116513, val); // Number...
		 		_map.Add(102338, gid); // Number...
		 		_map.Add(107554, lvl); // Number...
		 		_map.Add(3018012, bcid); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// Null map gives null, which NRewards drops.
			/// </summary>
			public static  NReward parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NReward vo = new NReward();
				
				 vo.type = newMap.getInt(3575610); // Number...
		 		 vo.val = newMap.getInt(116513); // Number...
		 		 vo.gid = newMap.getInt(102338); // Number...
		 		 vo.lvl = newMap.getInt(107554); // Number...
		 		 vo.bcid = newMap.getInt(3018012); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
