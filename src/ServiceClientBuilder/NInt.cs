/*
 * NInt.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NInt 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a single int so it can travel as a typed map.
	/// </summary>
	public class NInt{
		#region		constants
			/// <summary>
			/// Type id distinguishing this from NLong, which uses the same value key.
			/// </summary>
			public const int _CID = 2397377;
		#endregion
		
		#region		fields
			public int val ;
		
		#endregion
		
		#region		constructors
		public NInt(){
		}
		#endregion
	
		#region		methods
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				// Key 116513 also carries NLong's long and NStrVal's string; only the -1 type id
				// tells them apart.
				_map.Add(116513, val); // Number...
		 		return _map;
			}
			
			public static  NInt parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NInt vo = new NInt();
				
				 vo.val = newMap.getInt(116513); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
