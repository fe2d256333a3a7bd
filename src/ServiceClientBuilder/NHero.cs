/*
 * NHero.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NHero 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Holds one hero's combat figures and converts them to and from a Hashtable with integer keys.
	/// toMap boxes each field under its own fixed key and puts the class constant under key -1.
	/// parse wraps an incoming table in NewMap and reads each field back with the getter that
	/// matches its type. The keys in both methods must match exactly for a round trip to return the
	/// same values, and NHeros calls these two methods for each element of its list.
	/// </summary>
	public class NHero{
		#region		constants
			public const int _CID = 74280296;
		#endregion
		
		#region		fields
			public int hcid ;
		
			public int hgid ;
		
			public int hp ;
		
			public int maxHp ;
		
			public int damage ;
		
			public int maxDamage ;
		
			public int speed ;
		
			public int maxSpeed ;
		
			public int status ;
		
			/// <summary>
			/// This is the only long field, so it is boxed as a long in toMap and read back with
			/// getLong; all the other fields use getInt.
			/// </summary>
			public long deadTime ;
		
			public int skillGid ;
		
			public int fightPos ;
		
		#endregion
		
		#region		constructors
		public NHero(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// Each call builds a new table. The fields are boxed value copies, so editing the
			/// result never changes the hero. Hashtable.Add throws on a repeated key, so a new
			/// field needs a key not already used here and not -1.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(3196758, hcid); // Number...
		 		_map.Add(3200602, hgid); // Number...
		 		_map.Add(3336, hp); // Number...
		 		_map.Add(103671180, maxHp); // Number...
		 		_map.Add(-1339126929, damage); // Number...
		 		_map.Add(-1024163341, maxDamage); // Number...
		 		_map.Add(109641799, speed); // Number...
		 		_map.Add(396896579, maxSpeed); // Number...
		 		_map.Add(-892481550, status); // Number...
		 		_map.Add(502919505, deadTime); // Number...
		 		_map.Add(2142429105, skillGid); // Number...
		 		_map.Add(-874981340, fightPos); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// A null table gives null instead of throwing. NHeros.maps_lists depends on this to
			/// skip null entries.
			/// </summary>
			public static  NHero parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NHero vo = new NHero();
				
				 vo.hcid = newMap.getInt(3196758); // Number...
		 		 vo.hgid = newMap.getInt(3200602); // Number...
		 		 vo.hp = newMap.getInt(3336); // Number...
		 		 vo.maxHp = newMap.getInt(103671180); // Number...
		 		 vo.damage = newMap.getInt(-1339126929); // Number...
		 		 vo.maxDamage = newMap.getInt(-1024163341); // Number...
		 		 vo.speed = newMap.getInt(109641799); // Number...
		 		 vo.maxSpeed = newMap.getInt(396896579); // Number...
		 		 vo.status = newMap.getInt(-892481550); // Number...
		 		 vo.deadTime = newMap.getLong(502919505); // Number...
		 		 vo.skillGid = newMap.getInt(2142429105); // Number...
		 		 vo.fightPos = newMap.getInt(-874981340); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
