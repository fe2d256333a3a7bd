/*
 * NMail.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NMail 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System;
	using System.Collections;
	
	/// <summary>
	/// Carries one mail's id, type, read flag, creation time, text and two names, and converts it
	/// to and from a Hashtable. toMap puts each field under a fixed integer key with the class
	/// constant at -1. parse reads the same keys back through NewMap with getInt, getBool,
	/// getString or getLong, to match each field's type.
	/// </summary>
	public class NMail{
		#region		constants
			public const int _CID = 74425125;
		#endregion
		
		#region		fields
			public int mid ;
		
			public int type ;
		
			public bool isRead ;
		
			public long createTime ;
		
			/// <summary>
			/// The string fields start as String.Empty instead of null, so a new mail passed
			/// through toMap stores empty text for them.
			/// </summary>
			public string title = String.Empty;
		
			public string content = String.Empty;
		
			public string toPName = String.Empty;
		
			public string fromPName = String.Empty;
		
		#endregion
		
		#region		constructors
		public NMail(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// createTime is added last even though it is declared earlier. This has no effect,
			/// because a Hashtable keeps no order and only the keys link toMap to parse.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(108104, mid); // Number...
		 		_map.Add(3575610, type); // Number...
		 		_map.Add(-1180158496, isRead); // Number...
		 		_map.Add(110371416, title); // String...
		 		_map.Add(951530617, content); // String...
		 		_map.Add(-1169617568, toPName); // String...
		 		_map.Add(65694097, fromPName); // String...
		 		_map.Add(1369213417, createTime); // Number...
		 		return _map;
			}
			
			public static  NMail parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NMail vo = new NMail();
				
				 vo.mid = newMap.getInt(108104); // Number...
		 		 vo.type = newMap.getInt(3575610); // Number...
		 		 // The bool is stored boxed under this key in toMap, so it is read back with
		 		 // getBool rather than a numeric getter.
		 		 vo.isRead = newMap.getBool(-1180158496); // Number...
		 		 vo.title = newMap.getString(110371416); // String...
		 		 vo.content = newMap.getString(951530617); // String...
		 		 vo.toPName = newMap.getString(-1169617568); // String...
		 		 vo.fromPName = newMap.getString(65694097); // String...
		 		 vo.createTime = newMap.getLong(1369213417); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
