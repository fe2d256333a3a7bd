/*
 * Carries one chat message between two users, with text, optional voice bytes, a type and an
 * untyped extra value, and converts it to and from a Hashtable with the same eight keys. parse
 * returns null for a null map, casts voice directly when present, and passes bak1 through
 * unchanged.
 */
using System.Collections;
public class DBChatMsg
{
    public string uid1;

    public string uname1;

    public string uid2;

    public string uname2;

    public string msg;

    public byte[] voice;

    public int type;

    public object bak1;

	public DBChatMsg()
	{
	}
	
    public Hashtable ToMap()
    {
        Hashtable obj = new Hashtable();
        obj["uid1"] = uid1;
        obj["uname1"] = uname1;
        obj["uid2"] = uid2;
        obj["uname2"] = uname2;
        obj["msg"] = msg;
        obj["voice"] = voice;
        obj["type"] = type;
        obj["bak1"] = bak1;

        return obj;
    }

    public static DBChatMsg parse(Hashtable map)
    {
        if (map == null)
        {
            return null;
        }

        return new DBChatMsg()
        {
            uid1 = MapEx.getString(map,"uid1"),
            uname1 = MapEx.getString(map,"uname1"),
            uid2 = MapEx.getString(map,"uid2"),
            uname2 = MapEx.getString(map,"uname2"),
            msg = MapEx.getString(map,"msg"),
            voice = (map["voice"]==null)?null:(byte[])map["voice"],
            type = MapEx.getInt(map,"type"),
            bak1 = map["bak1"]
        };
    }

}
