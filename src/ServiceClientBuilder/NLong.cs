/*
 * NLong.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NLong 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a single long; same layout as NInt apart from the value type and the type id.
	/// </summary>
	public class NLong{
		#region		constants
			public const int _CID = 74408938;
		#endregion
		
		#region		fields
			public long val ;
		
		#endregion
		
		#region		constructors
		public NLong(){
		}
		#endregion
	
		#region		methods
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				// Same key as NInt.val; the reader must use getLong so values beyond the int range
				// survive.
				_map.Add(116513, val); // Number...
		 		return _map;
			}
			
			public static  NLong parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NLong vo = new NLong();
				
				 vo.val = newMap.getLong(116513); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
