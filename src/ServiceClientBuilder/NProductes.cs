/*
 * NProductes.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NProductes 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a list of NProducte objects so it can be sent as nested Hashtables. toMap converts
	/// each element with army_productings_maps and stores the ArrayList under one key next to the
	/// class constant at -1. parse reads the list back through NewMap and rebuilds the elements
	/// with maps_army_productings. The key used in toMap and in parse must stay the same.
	/// </summary>
	public class NProductes{
		#region		constants
			public const int _CID = -1491013329;
		#endregion
		
		#region		fields
			public ArrayList army_productings ;
		
		#endregion
		
		#region		constructors
		public NProductes(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// A null army_productings gives an empty ArrayList, so toMap never stores null. A
			/// non-NProducte element throws InvalidCastException.
			/// </summary>
			public  ArrayList army_productings_maps(){
				ArrayList maps = new ArrayList();
				
				if(army_productings == null){
					return maps;
				}
				
				foreach(NProducte vo in army_productings){
					Hashtable map = vo.toMap();
					if(map == null){
						continue;
					}
					maps.Add(map);
					
				}
				return maps;
			}
			
			public static ArrayList maps_army_productings(ArrayList maps){
				ArrayList lists = new ArrayList();
				
				// A null entry makes NProducte.parse return null and is skipped. For example, [a,
				// null] yields one element.
				foreach(Hashtable map in maps){
					NProducte vo = NProducte.parse(map);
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
				
				_map.Add(-446378338, army_productings_maps()); // ArrayList...
		 		return _map;
			}
			
			public static  NProductes parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NProductes vo = new NProductes();
				
				 vo.army_productings = maps_army_productings(newMap.getList(-446378338)); // Productor...
		 		return vo;
			}
			
		#endregion
	}
}
