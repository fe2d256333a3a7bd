/*
 * NNPCBeFighteds.cs
 * Created on:2014年10月15日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NNPCBeFighteds 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a list of NNPCBeFighted objects so it can travel as nested Hashtables. toMap converts
	/// each element with lists_maps and stores the ArrayList under one key next to the class
	/// constant at -1. parse reads the list back through NewMap and rebuilds the elements with
	/// maps_lists, so both directions must use the same key.
	/// </summary>
	public class NNPCBeFighteds{
		#region		constants
			public const int _CID = 645947162;
		#endregion
		
		#region		fields
			public ArrayList lists ;
		
		#endregion
		
		#region		constructors
		public NNPCBeFighteds(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// A null lists gives an empty ArrayList, never null. Each element must be an
			/// NNPCBeFighted, or the foreach cast throws.
			/// </summary>
			public  ArrayList lists_maps(){
				ArrayList maps = new ArrayList();
				
				if(lists == null){
					return maps;
				}
				
				foreach(NNPCBeFighted vo in lists){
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
				
				// Null entries are dropped because NNPCBeFighted.parse returns null for them, so
				// the output can be shorter than the input.
				foreach(Hashtable map in maps){
					NNPCBeFighted vo = NNPCBeFighted.parse(map);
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
			
			public static  NNPCBeFighteds parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NNPCBeFighteds vo = new NNPCBeFighteds();
				
				 vo.lists = maps_lists(newMap.getList(102982549)); // NNPCBeFighted...
		 		return vo;
			}
			
		#endregion
	}
}
