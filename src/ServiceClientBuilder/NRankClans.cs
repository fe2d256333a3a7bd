/*
 * NRankClans.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NRankClans 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a list of NRankClan objects for transfer as nested Hashtables. toMap converts each
	/// clan through list_maps and stores the ArrayList under one key beside the class constant at
	/// -1. parse takes the list back out through NewMap and rebuilds the clans with maps_list.
	/// </summary>
	public class NRankClans{
		#region		constants
			public const int _CID = -1106985117;
		#endregion
		
		#region		fields
			public ArrayList list ;
		
		#endregion
		
		#region		constructors
		public NRankClans(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// A null list gives an empty ArrayList, never null. Each element must be an NRankClan,
			/// or the foreach cast throws.
			/// </summary>
			public  ArrayList list_maps(){
				ArrayList maps = new ArrayList();
				
				if(list == null){
					return maps;
				}
				
				foreach(NRankClan vo in list){
					Hashtable map = vo.toMap();
					if(map == null){
						continue;
					}
					maps.Add(map);
					
				}
				return maps;
			}
			
			public static ArrayList maps_list(ArrayList maps){
				ArrayList lists = new ArrayList();
				
				// Null entries make NRankClan.parse return null and are dropped, so the output can
				// be shorter than maps.
				foreach(Hashtable map in maps){
					NRankClan vo = NRankClan.parse(map);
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
				
				_map.Add(3322014, list_maps()); // ArrayList...
		 		return _map;
			}
			
			public static  NRankClans parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NRankClans vo = new NRankClans();
				
				 vo.list = maps_list(newMap.getList(3322014)); // RankClan...
		 		return vo;
			}
			
		#endregion
	}
}
