/*
 * NPlayers.cs
 * Created on:2014年10月16日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NPlayers 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a list of NPlayer objects for transfer as nested Hashtables. toMap converts each
	/// element through uplayers_maps and stores the ArrayList under one key beside the class
	/// constant at -1. parse takes that list back out through NewMap and rebuilds the elements with
	/// maps_uplayers. Each step relies on NPlayer's toMap and static parse.
	/// </summary>
	public class NPlayers{
		#region		constants
			public const int _CID = -328661628;
		#endregion
		
		#region		fields
			public ArrayList uplayers ;
		
		#endregion
		
		#region		constructors
		public NPlayers(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// A null uplayers gives an empty list. Every element must be an NPlayer, because the
			/// foreach cast throws otherwise.
			/// </summary>
			public  ArrayList uplayers_maps(){
				ArrayList maps = new ArrayList();
				
				if(uplayers == null){
					return maps;
				}
				
				foreach(NPlayer vo in uplayers){
					Hashtable map = vo.toMap();
					if(map == null){
						continue;
					}
					maps.Add(map);
					
				}
				return maps;
			}
			
			public static ArrayList maps_uplayers(ArrayList maps){
				ArrayList lists = new ArrayList();
				
				// Entries for which NPlayer.parse returns null are left out of the result.
				foreach(Hashtable map in maps){
					NPlayer vo = NPlayer.parse(map);
					if(vo == null){
						continue;
					}
					lists.Add(vo);
					
				}
				return lists;
			}
			
			
			public Hashtable toMap(){
				Hashtable _map = new Hashtable();
				
				_map.Add(-1, _CID);
				
				_map.Add(1551778717, uplayers_maps()); // ArrayList...
		 		return _map;
			}
			
			public static  NPlayers parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NPlayers vo = new NPlayers();
				
				 vo.uplayers = maps_uplayers(newMap.getList(1551778717)); // UserPlayer...
		 		return vo;
			}
			
		#endregion
	}
}
