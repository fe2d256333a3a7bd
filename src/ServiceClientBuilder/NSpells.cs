/*
 * NSpells.cs
 * Created on:2014年09月19日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NSpells 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a list of NSpell objects so it can travel as nested Hashtables. toMap converts each
	/// spell with lists_maps and stores the ArrayList under one key next to the class constant at
	/// -1. parse reads that list back through NewMap and rebuilds the spells with maps_lists.
	/// </summary>
	public class NSpells{
		#region		constants
			public const int _CID = -1306386887;
		#endregion
		
		#region		fields
			public ArrayList lists ;
		
		#endregion
		
		#region		constructors
		public NSpells(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// A null lists gives an empty ArrayList, never null. Each element must be an NSpell,
			/// or the foreach cast throws.
			/// </summary>
			public  ArrayList lists_maps(){
				ArrayList maps = new ArrayList();
				
				if(lists == null){
					return maps;
				}
				
				foreach(NSpell vo in lists){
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
				
				// A null entry makes NSpell.parse return null and is skipped. For example, two
				// tables and one null give two spells.
				foreach(Hashtable map in maps){
					NSpell vo = NSpell.parse(map);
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
			
			public static  NSpells parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NSpells vo = new NSpells();
				
				 vo.lists = maps_lists(newMap.getList(102982549)); // Spell...
		 		return vo;
			}
			
		#endregion
	}
}
