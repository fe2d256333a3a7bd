/*
 * NNPCBeFighted.cs
 * Created on:2014年10月15日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NNPCBeFighted 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Value object with four int fields; read and write keys must stay paired.
	/// </summary>
	public class NNPCBeFighted{
		#region		constants
			/// <summary>
			/// Type id; must not collide with any other class's _CID.
			/// </summary>
			public const int _CID = -533352327;
		#endregion
		
		#region		fields
			public int ncid ;
		
			public int star ;
		
			public int gold ;
		
			public int oil ;
		
		#endregion
		
		#region		constructors
		public NNPCBeFighted(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// Each key appears once; Hashtable.Add would throw on a repeat.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(3375504, ncid); // Number...
		 		_map.Add(3540562, star); // Number...
		 		_map.Add(3178592, gold); // Number...
		 		_map.Add(110034, oil); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// Null map gives null, which NNPCBeFighteds drops.
			/// </summary>
			public static  NNPCBeFighted parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NNPCBeFighted vo = new NNPCBeFighted();
				
				 vo.ncid = newMap.getInt(3375504); // Number...
		 		 vo.star = newMap.getInt(3540562); // Number...
		 		 vo.gold = newMap.getInt(3178592); // Number...
		 		 vo.oil = newMap.getInt(110034); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
