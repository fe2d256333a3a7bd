/*
 * NRankUser.cs
 * Created on:2014年09月28日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NRankUser 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System;
	using System.Collections;
	
	/// <summary>
	/// Holds one player's ranking entry, including clan details, and converts it to and from a
	/// Hashtable with integer keys. toMap boxes each field under its key with the class constant at
	/// -1. parse reads the same keys back through NewMap, using getString for pname, clancid and
	/// clanName and getInt for the rest. pid uses key 110987, the same key NProducte uses for pid,
	/// and type uses 3575610, as in NMail and NRankClan.
	/// </summary>
	public class NRankUser{
		#region		constants
			public const int _CID = 1073212549;
		#endregion
		
		#region		fields
			public int pid ;
		
			/// <summary>
			/// The three string fields start as String.Empty, so a new entry sent through toMap
			/// carries empty text instead of null.
			/// </summary>
			public string pname = String.Empty;
		
			public int pexp ;
		
			public string clancid = String.Empty;
		
			public int clanIcon ;
		
			public string clanName = String.Empty;
		
			public int rankIndex ;
		
			public int renown ;
		
			public int weekRenown ;
		
			public int type ;
		
		#endregion
		
		#region		constructors
		public NRankUser(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// The order of the Add calls does not matter because a Hashtable keeps no order. A key
			/// repeated within this method would make Add throw.
			/// </summary>
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(110987, pid); // Number...
		 		_map.Add(106808059, pname); // String...
		 		_map.Add(3437485, pexp); // Number...
		 		_map.Add(853456552, clancid); // String...
		 		_map.Add(686569455, clanIcon); // Number...
		 		_map.Add(686716417, clanName); // String...
		 		_map.Add(-662198266, rankIndex); // Number...
		 		_map.Add(-934580981, renown); // Number...
		 		_map.Add(-1226493409, weekRenown); // Number...
		 		_map.Add(3575610, type); // Number...
		 		return _map;
			}
			
			/// <summary>
			/// A null table gives null, and NRankUsers.maps_lists skips that result.
			/// </summary>
			public static  NRankUser parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NRankUser vo = new NRankUser();
				
				 vo.pid = newMap.getInt(110987); // Number...
		 		 vo.pname = newMap.getString(106808059); // String...
		 		 vo.pexp = newMap.getInt(3437485); // Number...
		 		 vo.clancid = newMap.getString(853456552); // String...
		 		 vo.clanIcon = newMap.getInt(686569455); // Number...
		 		 vo.clanName = newMap.getString(686716417); // String...
		 		 vo.rankIndex = newMap.getInt(-662198266); // Number...
		 		 vo.renown = newMap.getInt(-934580981); // Number...
		 		 vo.weekRenown = newMap.getInt(-1226493409); // Number...
		 		 vo.type = newMap.getInt(3575610); // Number...
		 		return vo;
			}
			
		#endregion
	}
}
