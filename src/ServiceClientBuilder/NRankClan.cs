/*
 * NRankClan.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NRankClan 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System;
	using System.Collections;
	
	/// <summary>
	/// Holds one clan's ranking entry and converts it to and from a Hashtable with integer keys.
	/// toMap boxes each field under its key with the class constant at -1. parse reads the same
	/// keys back through NewMap, using getString for ccid and cname and getInt for the rest. The
	/// type field uses key 3575610, the same key NMail and NRankUser use for type; this works
	/// because each object has its own table.
	/// </summary>
	public class NRankClan{
		#region		constants
			public const int _CID = 1072669456;
		#endregion
		
		#region		fields
			/// <summary>
			/// ccid and cname start as String.Empty, so a new instance serialises empty text rather
			/// than null.
			/// </summary>
			public string ccid = String.Empty;
		
			public int icon ;
		
			public string cname = String.Empty;
		
			public int currank ;
		
			public int renownAll ;
		
			public int renownWeek ;
		
			public int type ;
		
			public int curnum ;
		
			public int maxnum ;
		
		#endregion
		
		#region		constructors
		public NRankClan(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// Keys within one table must be distinct, because Hashtable.Add throws on a duplicate.
			/// Insertion order does not matter.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(3047803, ccid); // String...
		 		_map.Add(3226745, icon); // Number...
		 		_map.Add(94802286, cname); // String...
		 		_map.Add(1126936172, currank); // Number...
		 		_map.Add(-2123926378, renownAll); // Number...
		 		_map.Add(-1416559713, renownWeek); // Number...
		 		_map.Add(3575610, type); // Number...
		 		_map.Add(-1349123770, curnum); // Number...
		 		_map.Add(-1081123934, maxnum); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// A null table gives null. NRankClans.maps_list relies on this to skip such entries.
			/// </summary>
			public static  NRankClan parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NRankClan vo = new NRankClan();
				
				 vo.ccid = newMap.getString(3047803); // String...
		 		 vo.icon = newMap.getInt(3226745); // Number...
		 		 vo.cname = newMap.getString(94802286); // String...
		 		 vo.currank = newMap.getInt(1126936172); // Number...
		 		 vo.renownAll = newMap.getInt(-2123926378); // Number...
		 		 vo.renownWeek = newMap.getInt(-1416559713); // Number...
		 		 vo.type = newMap.getInt(3575610); // Number...
		 		 vo.curnum = newMap.getInt(-1349123770); // Number...
		 		 vo.maxnum = newMap.getInt(-1081123934); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
