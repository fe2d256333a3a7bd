/*
 * Records one battle's deployments and replays it through a map form. deployArmy stamps each
 * placement with milliseconds since beginTime into attackInfors, and saveFightRecord fixes the
 * total length and writes the object to a file through DBUtl. toMap and parse convert only
 * longOfBattle and fightAttackInfors, so beginTime, fid and the queues do not survive a round
 * trip. beginTime must be set before deploying or saving.
 */
using System.Collections;
using System.Collections.Generic;
using ServiceClientBuilder;
using UnityEngine;

public class DBBattle
{
    public int fid;

    public long beginTime;

    public long longOfBattle;

    public Queue<NAttackInfo> attackInfors = new Queue<NAttackInfo>();

    public Queue<NAttackInfo> deadOffenseInfors = new Queue<NAttackInfo>();
    public Queue<NAttackInfo> deadDefenseInfors = new Queue<NAttackInfo>();

    //回放日志
    public ArrayList fightAttackInfors = new ArrayList();

    public DBBattle()
	{
	}

    /// <summary>
    /// Empties all four collections but leaves fid and both times as they are.
    /// </summary>
    public void clean()
    {
        attackInfors.Clear();

        deadOffenseInfors.Clear();
        deadDefenseInfors.Clear();

        fightAttackInfors.Clear();
    }

    /// <summary>
    /// Each call queues one unit with num 1, and the world x and z become x and y. With beginTime
    /// 1000 and nowMS 4500, diffTime is 3500.
    /// </summary>
    public void deployArmy(int gid, int lev, int type, int bid, Vector3 pos)
    {
        NAttackInfo up = new NAttackInfo();
        up.diffTime = Utl.nowMS()-beginTime;
        up.bcid = bid;
        up.gid = gid;
		up.lvl = lev;
        up.num = 1;
        up.type = type;
        up.x = pos.x;
        up.y = pos.z;

        attackInfors.Enqueue(up);
    }

    //死亡信息
    public void deadArmy(int gid,int lev,int type,int bcid,bool isOffense)
    {
    }

    public void saveFightRecord()
    {
        longOfBattle = Utl.nowMS()-beginTime;

        string path = Application.streamingAssetsPath + "/npc/guidFightRecord.fr";
        DBUtl.saveFightData(path, this);
    }

	public Hashtable toMap ()
	{
        Hashtable map = new Hashtable();
        map["longOfBattle"]= longOfBattle;

        ArrayList list = new ArrayList();
        NAttackInfo info = null;
        for (int i = 0; i < fightAttackInfors.Count; i++)
        {
            info = (NAttackInfo)fightAttackInfors[i];
            list.Add(info.toMap());
        }
        map["fightAttackInfors"] = list;
		return map;
	}

	public static DBBattle parse (Hashtable map)
	{
        DBBattle ret = new DBBattle();
		ret.longOfBattle = MapEx.getLong(map,"longOfBattle");

        ret.fightAttackInfors = new ArrayList();
        ArrayList list = MapEx.getList(map,"fightAttackInfors");
        for (int i = 0; i < list.Count; i++)
        {
            ret.fightAttackInfors.Add(NAttackInfo.parse((Hashtable)list[i]));
        }
        return ret;
	}

}
