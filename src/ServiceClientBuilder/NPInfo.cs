/*
 * NPInfo.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NPInfo 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Holds one player's resource amounts, protection time and order and pay figures, and converts
	/// them to and from a Hashtable with integer keys. toMap boxes each field under its own key
	/// with the class constant at -1. parse reads the same keys through NewMap, using getLong for
	/// the long fields and getInt for the int fields. A field's key and getter must stay in step
	/// between the two methods.
	/// </summary>
	public class NPInfo{
		#region		constants
			public const int _CID = -1985728112;
		#endregion
		
		#region		fields
			public int pcid ;
		
			/// <summary>
			/// crystal, storedOil, storedGold and protectTime are long, so they are boxed as long
			/// and need getLong in parse. The other three fields are int.
			/// </summary>
			public long crystal ;
		
			public long storedOil ;
		
			public long storedGold ;
		
			public long protectTime ;
		
			public int maxOrderNum ;
		
			public int firstPayStatus ;
		
		#endregion
		
		#region		constructors
		public NPInfo(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// Each call builds a new table from copies of the field values. Adding an entry under
			/// a key already present here makes Hashtable.Add throw.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(3435086, pcid); // Number...
		 		_map.Add(1047561014, crystal); // Number...
		 		_map.Add(1692420911, storedOil); // Number...
		 		_map.Add(925208227, storedGold); // Number...
		 		_map.Add(-691626436, protectTime); // Number...
		 		_map.Add(-1028380964, maxOrderNum); // Number...
		 		_map.Add(435462634, firstPayStatus); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// A null table gives null. Any other table yields a new NPInfo whose fields come from
			/// NewMap's getters.
			/// </summary>
			public static  NPInfo parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NPInfo vo = new NPInfo();
				
				 vo.pcid = newMap.getInt(3435086); // Number...
		 		 vo.crystal = newMap.getLong(1047561014); // Number...
		 		 vo.storedOil = newMap.getLong(1692420911); // Number...
		 		 vo.storedGold = newMap.getLong(925208227); // Number...
		 		 vo.protectTime = newMap.getLong(-691626436); // Number...
		 		 vo.maxOrderNum = newMap.getInt(-1028380964); // Number...
		 		 vo.firstPayStatus = newMap.getInt(435462634); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
