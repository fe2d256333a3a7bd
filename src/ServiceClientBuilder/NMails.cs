/*
 * NMails.cs
 * Created on:2014年09月22日
 * 这是一个自动生成的文件，请勿去修改这个文件
 * 这个文件的编写规则     命名空间是 ServiceClientBuilder
 * 		类名 NMails 这个就是文件的名称
 * 	类中的静态常量 _CID 是防止潜在的名称重复的。
 * 各个成员的名称    都使用  string 命名 以免解析时错误
 * */
namespace ServiceClientBuilder {
	using System.Collections;
	
	/// <summary>
	/// Wraps a list of NMail objects for transfer as nested Hashtables. toMap converts each mail
	/// through lists_maps and stores the ArrayList under one key beside the class constant at -1.
	/// parse takes the list back out through NewMap and rebuilds the mails with maps_lists.
	/// </summary>
	public class NMails{
		#region		constants
			public const int _CID = -1987788306;
		#endregion
		
		#region		fields
			public ArrayList lists ;
		
		#endregion
		
		#region		constructors
		public NMails(){
		}
		#endregion
	
		#region		methods
			/// <summary>
			/// A null lists gives an empty ArrayList. Any element that is not an NMail throws
			/// InvalidCastException in the foreach cast.
			/// </summary>
			public  ArrayList lists_maps(){
				ArrayList maps = new ArrayList();
				
				if(lists == null){
					return maps;
				}
				
				foreach(NMail vo in lists){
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
				
				// A null entry makes NMail.parse return null and is skipped. For example, three
				// tables with one null give two mails.
				foreach(Hashtable map in maps){
					NMail vo = NMail.parse(map);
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
			
			public static  NMails parse(Hashtable map){
				if(map == null){
					return null;
				}
				NewMap newMap = NewMap.create(map);
				NMails vo = new NMails();
				
				 vo.lists = maps_lists(newMap.getList(102982549)); // Mail...
		 		return vo;
			}
			
		#endregion
	}
}
