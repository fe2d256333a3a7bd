/*
 * NSession.cs
 * Created on:2014年09月19日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NSession 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Holds only the session key as an int.
	/// </summary>
	public class NSession{
		#region		constants
			public const int _CID = -2145073560;
		#endregion
		
		#region		fields
			public int sessionKey ;
		
		#endregion
		
		#region		constructors
		public NSession(){
		}
		#endregion
	
		#region		methods
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				// sessionKey is written and read as int; widening it needs both sides changed.
				_map.Add(1661834217, sessionKey); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// Null map gives null.
			/// </summary>
			public static  NSession parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NSession vo = new NSession();
				
				 vo.sessionKey = newMap.getInt(1661834217); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
