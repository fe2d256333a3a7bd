/*
 * NStrVal.cs
 * Created on:2014年10月14日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NStrVal 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System;
	using System.Collections;
	
	/// <summary>
	/// Wraps a single string under the same value key as NInt and NLong.
	/// </summary>
	public class NStrVal{
		#region		constants
			/// <summary>
			/// Type id is the only thing that tells this apart from NInt and NLong.
			/// </summary>
			public const int _CID = -1302327010;
		#endregion
		
		#region		fields
			public string val = String.Empty;
		
		#endregion
		
		#region		constructors
		public NStrVal(){
		}
		#endregion
	
		#region		methods
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				// Starts as String.Empty, so an unset value is sent as empty rather than null.
				_map.Add(116513, val); // String...
		 		return _map;
			}
			
			/// <summary>
			/// Null map gives null; the value is read with getString.
			/// </summary>
			public static  NStrVal parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NStrVal vo = new NStrVal();
				
				 vo.val = newMap.getString(116513); // String...
		 		return vo;
			}
			
		#endregion
	}
}
