/*
 * NInts.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NInts 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a list of NInt values for transfer as nested Hashtables. toMap converts each element
	/// with intes_maps and stores the resulting ArrayList under one key beside the class constant
	/// at -1. parse reads that list back through NewMap and rebuilds the elements with maps_intes.
	/// </summary>
	public class NInts{
		#region		constants
			public const int _CID = 74318802;
		#endregion
		
		#region		fields
			public ArrayList intes ;
		
		#endregion
		
		#region		constructors
		public NInts(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// A null intes gives an empty list, never null. Every element must be an NInt, because
			/// the foreach cast throws for any other type.
			/// </summary>
			public  ArrayList intes_maps(){
				ArrayList maps = new ArrayList();
				
				if(intes == null){
					return maps;
				}
				
				foreach(NInt vo in intes){
					Hashtable map = vo.toMap();
					if(map == null){
						continue;
					}
					maps.Add(map);
					
				}
				return maps;
			}
			
			public static ArrayList maps_intes(ArrayList maps){
				ArrayList lists = new ArrayList();
				
				// Null entries make NInt.parse return null and are dropped, so the result can be
				// shorter than maps.
				foreach(Hashtable map in maps){
					NInt vo = NInt.parse(map);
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
				
				_map.Add(100361437, intes_maps()); // ArrayList...
		 		return _map;
			}
			
			public static  NInts parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NInts vo = new NInts();
				
				 vo.intes = maps_intes(newMap.getList(100361437)); // NInt...
		 		return vo;
			}
			
		#endregion
	}
}
