/*
 * Holds the outcome of one battle: ids, stars, pieces, loot, destroyed buildings and the renown
 * change for each side. Numbers sit in int2Bio or Long2Bio form behind decoding properties. Renown
 * is recomputed on each read from FBattle.self, Cfg.self and the swz of the users in GlVar, so it
 * only fits while those describe this battle.
 */
using System;
using System.Collections;
using ServiceClientBuilder;

public class DBBattleResult
{
    private int _fid; public int fid { get { return NumEx.bio2Int(_fid); } set { _fid = NumEx.int2Bio(value); } }

    private int _stars; public int stars { get { return NumEx.bio2Int(_stars); } set { _stars = NumEx.int2Bio(value); } }

    private int _pieceGid; public int pieceGid { get { return NumEx.bio2Int(_pieceGid); } set { _pieceGid = NumEx.int2Bio(value); } }

    private int _pieceNum; public int pieceNum { get { return NumEx.bio2Int(_pieceNum); } set { _pieceNum = NumEx.int2Bio(value); } }

    private long _gold; public long gold { get { return NumEx.bio2Long(_gold); } set { _gold = NumEx.Long2Bio(value); } }

    private long _oil; public long oil { get { return NumEx.bio2Long(_oil); } set { _oil = NumEx.Long2Bio(value); } }

    private long _totalRobGold; public long totalRobGold { get { return NumEx.bio2Long(_totalRobGold); } set { _totalRobGold = NumEx.Long2Bio(value); } }

    private long _totalRobOil; public long totalRobOil { get { return NumEx.bio2Long(_totalRobOil); } set { _totalRobOil = NumEx.Long2Bio(value); } }

    /// <summary>
    /// The getter repairs a null object or null bcids and bgids lists before returning, so callers
    /// can add to both lists without checks; the public field bypasses this.
    /// </summary>
    public NBuildBlast _blastBuildings = new NBuildBlast(); public NBuildBlast blastBuildings { get {
            if (_blastBuildings == null)
            {
                _blastBuildings = new NBuildBlast();
            }
            if (null == _blastBuildings.bcids)
            {
                _blastBuildings.bcids = new ArrayList();
            }
            if (null == _blastBuildings.bgids)
            {
                _blastBuildings.bgids = new ArrayList();
            }
            return _blastBuildings;
        } }

	public DBBattleResult()
	{
        fid = 0;
        stars = 0;
        pieceGid = 0;
        pieceNum = 0;
        gold = 0;
        oil = 0;
        totalRobGold = 0;
        totalRobOil =0;
	}

    /// <summary>
    /// PvE gives 0. Online, the gain is getCups over both players' swz minus the player's own swz,
    /// and any result with stars is raised to at least 1: if getCups returns 990 against an own swz
    /// of 1000, the result -10 becomes 1 with 2 stars but stays -10 with 0 stars. Offline, the
    /// player's own swz is passed for both sides and no minimum applies.
    /// </summary>
    public int attackRenown
    {
        get
        {
            if (FBattle.self.type == FBattle.Type.pve)
            {
                return 0;
            }
            else if (Cfg.self.isNetwork)
            {
                int result = DBUtl.getCups(GlVar.userInfor.swz, GlVar.targetUser.swz, stars,true) - GlVar.userInfor.swz;
                if (stars > 0)
                {
                    return result <= 0 ? 1 : result;
                }                
                return result;
            }
            else
            {
                return DBUtl.getCups(GlVar.userInfor.swz, GlVar.userInfor.swz, stars, true) - GlVar.userInfor.swz;
            }
        }
    }

    /// <summary>
    /// Passes 0 to getCups when the attack earned stars and 1 otherwise, then subtracts the
    /// defender's swz online or the player's own swz offline; no minimum is applied.
    /// </summary>
    public int defenseRenown
    {
        get
        {
            if (FBattle.self.type == FBattle.Type.pve)
            {
                return 0;
            }
            else
            {
                int result = 0;
                if (Cfg.self.isNetwork)
                {
                    result = DBUtl.getCups(GlVar.userInfor.swz, GlVar.targetUser.swz, stars > 0 ? 0 : 1, false);
                    result = result - GlVar.targetUser.swz;
                }
                else
                {
                    result = DBUtl.getCups(GlVar.userInfor.swz, GlVar.userInfor.swz, stars > 0 ? 0 : 1, false);
                    result = result - GlVar.userInfor.swz;
                }

                return result;
            }
        }
    }
    
    /// <summary>
    /// Repeats the getter's null repair, then appends the building's bid and gid at the same
    /// position so the two lists stay index-aligned.
    /// </summary>
    public void addBlastBuildings(SBuilding b)
    {
        if (_blastBuildings == null)
        {
            _blastBuildings = new NBuildBlast();
        }
        if (null == _blastBuildings.bcids)
        {
            _blastBuildings.bcids = new ArrayList();
        }
        if (null == _blastBuildings.bgids)
        {
            _blastBuildings.bgids = new ArrayList();
        }
        _blastBuildings.bcids.Add(b.data.bid);
        _blastBuildings.bgids.Add(b.data.gid);
    }

}
