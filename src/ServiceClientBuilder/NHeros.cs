/*
 * NHeros.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NHeros 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a list of NHero objects so it can be sent as nested Hashtables. toMap turns each hero
	/// into its own table through lists_maps and stores that ArrayList under one key, next to the
	/// class constant at -1. parse takes the ArrayList back out through NewMap and rebuilds the
	/// heroes with maps_lists.
	/// </summary>
	public class NHeros{
		#region		constants
			public const int _CID = -1992278005;
		#endregion
		
		#region		fields
			public ArrayList lists ;
		
		#endregion
		
		#region		constructors
		public NHeros(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// A null list gives an empty ArrayList, so toMap never stores null. foreach casts each
			/// element to NHero, so an element of any other type throws InvalidCastException.
			/// </summary>
			public  ArrayList lists_maps(){
				ArrayList maps = new ArrayList();
				
				if(lists == null){
					return maps;
				}
				
				foreach(NHero vo in lists){
					Hashtable map = vo.toMap();
					if(map == null){
						continue;
					}
					maps.Add(map);
					
				}
				return maps;
			}
			
			public static ArrayList maps_lists(ArrayList maps){
				ArrayList lists = new ArrayList();
				
				// A null entry passes the Hashtable cast, NHero.parse returns null for it, and it
				// is skipped. For example, [a, null, b] yields two heroes.
				foreach(Hashtable map in maps){
					NHero vo = NHero.parse(map);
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
				
				_map.Add(102982549, lists_maps()); // ArrayList...
		 		return _map;
			}
			
			public static  NHeros parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NHeros vo = new NHeros();
				
				 vo.lists = maps_lists(newMap.getList(102982549)); // Hero...
		 		return vo;
			}
			
		#endregion
	}
}
