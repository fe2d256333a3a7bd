/*
 * Holds one purchasable resource offer: a buy type and amount, a cost type and amount, plus
 * market, identifier and flag fields. Int values go through Utl.int2Bio and bio2Int, while
 * CostResValue alone uses the double converters. ToMap and parse exchange it with a Hashtable
 * under matching keys.
 */
using UnityEngine;
using System.Collections;

public class DBShopRes
{
	private byte[] _ID;
	public int ID
	{
		get { return Utl.bio2Int(_ID); }
		set { _ID = Utl.int2Bio(value); }
	}
	public string Name;
	public string NameKey;
	private byte[] _GID;
	public int GID
	{
		get { return Utl.bio2Int(_GID); }
		set { _GID = Utl.int2Bio(value); }
	}
	public string Icon;
	public string BuyResType;
	private byte[] _BuyResValue;
	public int BuyResValue
	{
		get { return Utl.bio2Int(_BuyResValue); }
		set { _BuyResValue = Utl.int2Bio(value); }
	}
	public string CostResType;
	private byte[] _CostResValue;
	/// <summary>
	/// Kept as a double, unlike the other numeric fields, so a fractional cost such as 0.99 is not
	/// cut down to an int here.
	/// </summary>
	public double CostResValue
	{
		get { return Utl.bio2Double(_CostResValue); }
		set { _CostResValue = Utl.Double2Bio(value); }
	}
	public string Market;
	public bool Closed;
	public string Identifier;
	public bool Monthly;
	public string Desc;
	public Hashtable ToMap()
	{
		Hashtable map = new Hashtable();
		map["ID"] = ID;
		map["Name"] = Name;
		map["NameKey"] = NameKey;
		map["GID"] = GID;
		map["Icon"] = Icon;
		map["BuyResType"] = BuyResType;
		map["BuyResValue"] = BuyResValue;
		map["CostResType"] = CostResType;
		map["CostResValue"] = CostResValue;
		map["Market"] = Market;
		map["Closed"] = Closed;
		map["Identifier"] = Identifier;
		map["Monthly"] = Monthly;
		map["Desc"] = Desc;
		return map;
	}
	/// <summary>
	/// CostResValue must be a boxed double in the map: a boxed int such as 1 fails the unboxing
	/// cast, while 1.0 works.
	/// </summary>
	public static DBShopRes parse(Hashtable map)
	{
		if (map == null)
			return null;
			
		DBShopRes ret = new DBShopRes
		{
			ID = (int)map["ID"],
			Name = (string)map["Name"],
			NameKey = (string)map["NameKey"],
			GID = (int)map["GID"],
			Icon = (string)map["Icon"],
			BuyResType = (string)map["BuyResType"],
			BuyResValue = (int)map["BuyResValue"],
			CostResType = (string)map["CostResType"],
			CostResValue = (double)map["CostResValue"],
			Market = (string)map["Market"],
			Closed = (bool)map["Closed"],
			Identifier = (string)map["Identifier"],
			Monthly = (bool)map["Monthly"],
			Desc = (string)map["Desc"]
		};
		
		
		return ret;
	}
}
