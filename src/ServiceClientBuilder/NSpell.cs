/*
 * NSpell.cs
 * Created on:2014年09月19日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NSpell 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Spell count entry; gid and num share keys with NProducte.
	/// </summary>
	public class NSpell{
		#region		constants
			/// <summary>
			/// Type id under key -1.
			/// </summary>
			public const int _CID = -1981804166;
		#endregion
		
		#region		fields
			public int gid ;
		
			public int num ;
		
		#endregion
		
		#region		constructors
		public NSpell(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// Only two fields; the keys must match parse.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(102338, gid); // Number...
		 		_map.Add(109446, num); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// Null map gives null, which NSpells skips.
			/// </summary>
			public static  NSpell parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NSpell vo = new NSpell();
				
				 vo.gid = newMap.getInt(102338); // Number...
		 		 vo.num = newMap.getInt(109446); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
