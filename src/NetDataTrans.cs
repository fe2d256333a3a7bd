/*
 * Converts server-side network records (NPlayer, NBuilds, NHeros, NClan and related lists) into
 * the client's DB model objects, and packs NPC battle results into a JSON array of
 * "gid,star,gold,oil" strings and back. transUser builds the user record and fills its three NPC
 * tables through setNpcs; transIsland builds the island, merging heroes through refreshHero before
 * it adds skills, finished units and a full grid of building cells. NpcsToJson and JsonToNpcs use
 * the same string format, and getNpcs turns the user's tables back into network form. refreshRes
 * is the one method that writes into the shared GlVar state instead of returning a new object.
 */
using UnityEngine;
using System.Collections;
using ServiceClientBuilder;

public static class NetDataTrans
{
    /// <summary>
    /// With a null player this returns a bare DBUser whose NPC tables, hero patches and daily tasks
    /// are never created, because setNpcs and the other initialisers run only inside the null
    /// check.
    /// </summary>
    public static DBUser transUser(NPlayer player,NNPCBeFighteds npcs)
    {
        DBUser retUser = new DBUser();
        if (player != null)
        {
            retUser.maxBuidId = player.maxBuidId;
            retUser.maxObstId = player.maxObstId;
            retUser.crystal = player.crystal;
            retUser.currNpc = player.cur_npc_local_id;
            retUser.icon = player.icon;
            retUser.lev = player.lvl;
            setNpcs(retUser, npcs);
            retUser.swz = player.renown;
            retUser.uid = player.pid;
            retUser.type = player.type;
            retUser.uname = player.pname;
            retUser.maxAttMailId = player.maxAttMailId;
            // Any step below 100 is stored as 1, so 42 becomes 1 while 100 or 130 pass through
            // unchanged.
            retUser.guid_step = player.guid_step < 100 ? 1 : player.guid_step;
            retUser.maxOrderNum = player.maxOrderNum;
            retUser.protectTime = player.protectTime;
            retUser.rankRewardTime = player.rankRewardTime;
            retUser.needLoginReward = player.isReward;
            // This and the next line wrap the login count into the range 1 to 7 instead of 0 to 6.
            // For example, 9 gives 2, while 14 and 0 both give 0, which is then turned into 7.
            retUser.continuousLoginDays = player.dayLogin % 7;
            retUser.continuousLoginDays = retUser.continuousLoginDays == 0 ? 7 : retUser.continuousLoginDays;
            retUser.firstPayStatus = player.firstPayStatus;
            retUser.heroPatchs = new Hashtable();//even there is no patch ,player must have init it.
            // Three patch entries are always created, with gid 1 for HP pieces, 2 for attack
            // pieces and 3 for speed pieces. The hp variable is reused, but each entry gets a new
            // object, so the three table values stay separate.
            DBHeroPatch hp = new DBHeroPatch();
            hp.gid = 1;
            hp.num = player.pieceHPNum;
            retUser.heroPatchs[hp.gid] = hp;

            hp = new DBHeroPatch();
            hp.gid = 2;
            hp.num = player.pieceAttNum;
            retUser.heroPatchs[hp.gid] = hp;

            hp = new DBHeroPatch();
            hp.gid = 3;
            hp.num = player.pieceSpeedNum;
            retUser.heroPatchs[hp.gid] = hp;

            // Only a decoded JSON object is kept. An array, a null result or an unparsable string
            // all leave an empty table, so taskDaily is never null for a non-null player.
            object tasks = JSON.JsonDecode(player.dayTasks);
            if (tasks != null && tasks.GetType() == typeof(Hashtable))
            {
                retUser.taskDaily = (Hashtable)tasks;
            }
            else
            {
                retUser.taskDaily = new Hashtable();
            }
            retUser.monthGemEndTime = player.monCode;
        }
        return retUser;
    }

    /// <summary>
    /// Copies crystal, gold and oil straight into the global userInfor and islandInfor objects, so
    /// those must exist before this is called. A null player leaves them unchanged.
    /// </summary>
    public static void refreshRes(NPlayer player)
    {
        if (player == null)
        {
            return;
        }
        GlVar.userInfor.crystal = player.crystal;
        GlVar.islandInfor.gold = player.stored_gold;
        GlVar.islandInfor.oil = player.stored_oil;
    }

    /// <summary>
    /// The three tables are recreated before the input is checked, so even a null or empty npcs
    /// still leaves the user with empty, non-null tables. All three are keyed by ncid. Null entries
    /// are skipped, and a repeated ncid is overwritten by the later entry.
    /// </summary>
    public static void setNpcs(DBUser u, NNPCBeFighteds npcs)
    {
        u.npcsStars = new Hashtable();
        u.npcsGoldRes = new Hashtable();
        u.npcsOilRes = new Hashtable();
        if (npcs == null || npcs.lists == null || npcs.lists.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < npcs.lists.Count; i++)
        {
            NNPCBeFighted f = (NNPCBeFighted)npcs.lists[i];
            if (f != null)
            {
                u.npcsStars[f.ncid] = f.star;
                u.npcsGoldRes[f.ncid] = f.gold;
                u.npcsOilRes[f.ncid] = f.oil;
            }
        }
    }

    /// <summary>
    /// Expects a JSON array whose items are "gid,star,gold,oil" strings, the format NpcsToJson
    /// writes. For example, "5,3,1200,800" sets stars[5]=3, gold[5]=1200 and oil[5]=800, with gold
    /// and oil stored as long and keys as int. Content that is not an array leaves the three tables
    /// empty.
    /// </summary>
    public static void JsonToNpcs(DBUser u, string content)
    {
        u.npcsStars = new Hashtable();
        u.npcsGoldRes = new Hashtable();
        u.npcsOilRes = new Hashtable();
        object tasks = JSON.JsonDecode(content);
        if (tasks != null && tasks.GetType() == typeof(ArrayList))
        {
            ArrayList arr = tasks as ArrayList;
            string record = string.Empty;
            for (int i = 0; i < arr.Count; i++)
            {
                record = arr[i] as string;
                string[] vs = record.Split(',');
                // Records with fewer than four fields are ignored, and any fields past the fourth
                // are not read.
                if (vs.Length > 3)
                {
                    int gid = NumEx.stringToInt(vs[0]);
                    int star = NumEx.stringToInt(vs[1]);
                    long gold = NumEx.stringToLong(vs[2]);
                    long oil = NumEx.stringToLong(vs[3]);
                    u.npcsStars[gid] = star;
                    u.npcsGoldRes[gid] = gold;
                    u.npcsOilRes[gid] = oil;
                }
            }
        }
    }

    //gid,star,gold,oil
    public static string NpcsToJson(DBUser u)
    {
        // Walks npcsStars and looks up the gold and oil tables by the same key. Every key in
        // npcsStars must therefore also be present in both other tables. Items come out in
        // Hashtable enumeration order, not sorted by gid.
        ArrayList arr = new ArrayList();
        string record = string.Empty;
        foreach (DictionaryEntry kv in u.npcsStars)
        {
            record = PStr.begin()
                .a(kv.Key).a(",")
                .a(kv.Value.ToString()).a(",")
                .a(u.npcsGoldRes[kv.Key].ToString()).a(",")
                .a(u.npcsOilRes[kv.Key].ToString()).end();
            arr.Add(record);
        }
        return JSON.JsonEncode(arr);
    }

    /// <summary>
    /// Reverses setNpcs. Keys and stars are parsed through ToString, so both int keys (from setNpcs
    /// or JsonToNpcs) and string keys work, and gold and oil are read through MapEx.getInt by the
    /// same key. One NNPCBeFighted is built for each entry in npcsStars.
    /// </summary>
    public static NNPCBeFighteds getNpcs(DBUser u)
    {
        NNPCBeFighteds o = new NNPCBeFighteds();
        o.lists = new ArrayList();

        foreach (DictionaryEntry kv in u.npcsStars)
        {
            NNPCBeFighted r = new NNPCBeFighted();
            r.ncid = NumEx.stringToInt(kv.Key.ToString());
            r.star = NumEx.stringToInt(kv.Value.ToString());
            r.gold = MapEx.getInt(u.npcsGoldRes,kv.Key);
            r.oil = MapEx.getInt(u.npcsOilRes, kv.Key);
            o.lists.Add(r);
        }
        return o;
    }

    /// <summary>
    /// Merges into any existing hero table instead of replacing it. Server heroes overwrite their
    /// gid's entry, and entries the server did not send are kept. Every configured hero gid still
    /// missing afterwards gets a placeholder.
    /// </summary>
    public static void refreshHero(DBIsland island,  NHeros heros)
    {
        if (island.heros == null)
        {
            island.heros = new Hashtable();
        }
        if (heros != null && heros.lists != null)
        {
            NHero bb = null;
            DBHero db = null;
            for (int i = 0; i < heros.lists.Count; i++)
            {
                db = new DBHero();
                bb = (NHero)heros.lists[i];
                db.gid = bb.hgid;
                // Only the hero with gid 1023 has its damage stored negated; every other hero
                // copies the server value as is.
                if (db.gid == 1023)
                {
                    db.Damage = -bb.damage;
                }
                else
                {
                    db.Damage = bb.damage;
                }
                db.maxDamage = bb.maxDamage;
                db.Hitpoints = bb.hp;
                db.maxHitpoints = bb.maxHp;
                db.AttackSpeedMS = bb.speed;
                db.maxAttackSpeedMS = bb.maxSpeed;
                // A server status of 0 maps to state 1 and any other status to state 2. State 0 is
                // set only by the placeholder loop below.
                db.state = bb.status == 0 ? 1 : 2;
                db.deadTime = bb.deadTime;
                db.skillGid = bb.skillGid;
                db.pos = bb.fightPos;
                island.heros[db.gid] = db;
            }
        }
        //不存在的设置成未解锁状态
        for (int i = 0; i < DBGIDS.heros.Length; i++)
        {
            int gid = DBGIDS.heros[i];
            // A gid with no level-1 war-unit config gets no placeholder, so it may stay absent
            // from the table.
            if (DBCFWarUnit.getbyGIDAndLev(gid, 1) == null)
            {
                continue;
            }
            if (island.heros[gid] == null)
            {
                DBHero hero = new DBHero();
                hero.gid = gid;
                hero.state = 0;
                island.heros[gid] = hero;
            }
        }
    }

    /// <summary>
    /// Needs both player and builds to be non-null. Otherwise it returns an empty DBIsland with no
    /// heroes, skills, ships or layout. The grid size comes from SIsland.self.gridRoot, so that
    /// object must exist before this runs.
    /// </summary>
    public static DBIsland transIsland(NPlayer player,NBuilds builds, NTeches teches, NArmys armys, NProductes army_produtes, NSpells nspells, NHeros heros)
    {
        DBIsland island = new DBIsland();
        if (builds != null && player != null)
        {
            island.icon = player.icon;
            island.lev = player.lvl;
            island.name = player.pname;
            island.uid = player.uid;
            island.gold = player.stored_gold;
            island.oil = player.stored_oil;
            island.lastProcObsTime = player.lastAddObst;
            island.allianceID = player.clancid;
            island.allianceName = player.cname;
            island.allianceFlag = player.cicon;
            island.leaveAllianceTime = player.lastLeaveClan;
            refreshHero(island, heros);
            ////战术
            island.skills = new Hashtable();
            if (nspells != null && nspells.lists != null)
            {
                NSpell ns = null;
                for (int i = 0; i < nspells.lists.Count; i++)
                {
                    ns = nspells.lists[i] as NSpell;
                    // Adds each spell's count to what is already stored for its gid,
                    // round-tripping through the int and byte conversions. Two entries for gid 7
                    // with counts 3 and 2 therefore store 5.
                    island.skills[ns.gid] = Utl.int2Bio(Utl.bio2Int(MapEx.getBytes(island.skills, ns.gid)) + ns.num);
                }
            }
            //生产完成的部队
            island.ships = new ArrayList();
            if (armys != null && armys.armys != null)
            {
                for (int i = 0; i < armys.armys.Count; i++)
                {
                    NArmy w = armys.armys[i] as NArmy;
                    if (w != null)
                    {
                        DBIslandUnit us = new DBIslandUnit();
                        // Finished units and units still in production (below) both use type 1000
                        // and are never locked.
                        us.type = 1000;
                        us.gid = w.gid;
                        us.lev = w.lvl;
                        us.num = w.num;
                        us.isLock = false;
                        us.bid = w.buildClientId;
                        island.ships.Add(us);
                    }
                }
            }
            ////设施
            island.layoutOfDock = new Hashtable();
            // Each index from 0 to cols*rows-1 gets a blank cell first, so a 10 by 12 grid gives
            // indices 0 to 119 even where nothing is built.
            for (int i = 0; i < SIsland.self.gridRoot.numCols * SIsland.self.gridRoot.numRows; i++)//先保证每一个格式都 存在
            {
                island.layoutOfDock[i] = new DBIslandGridCell();
            }
            if (builds != null &&  builds.builds != null)
            {
                NBuild nbd = null;
                Debug.LogWarning("builds.builds.Count=="+builds.builds.Count);
                for (int i = 0; i < builds.builds.Count; i++)
                {
                    nbd = builds.builds[i] as NBuild;
                    if(nbd != null)
                    {
                        DBIslandGridCell cell = new DBIslandGridCell();
                        cell.endCooldownMS = nbd.cooldown;
                        cell.gid = nbd.gid;
                        cell.gIndex = nbd.pos_index;
                        cell.isFree = false;
                        cell.lev = nbd.lvl;
                        // A positive cooldown forces state 3 and overrides the state the server
                        // sent.
                        if (cell.endCooldownMS > 0)
                        {
                            cell.state = 3;
                        }
                        else 
                        {
                            cell.state = nbd.state;
                        }
                        cell.type = nbd.type;
                        cell.bid = nbd.client_id;
                        // Feature data depends on the building gid: 2 gets tech data, 3 gets
                        // arsenal data, 4 and 5 get resource data, and 1 and all other gids get
                        // none.
                        switch (nbd.gid)
                        {
                            case 1:
                            {
                                cell.buildingFeatures = null;
                                break;
                            }
                            case 2:
                            {
                                DBBuildingFeatureTech tech = new DBBuildingFeatureTech();
                                tech.currUpTechGid = nbd.cur_up_tech_gid;
                                tech.finishUpgradeTime = nbd.end_tech_up_time;
                                // Every gid-2 building receives the full tech level list, not a
                                // per-building subset.
                                tech.techMapShip = new Hashtable();
                                if (teches != null && teches.techs != null)
                                {
                                    for (int j = 0; j < teches.techs.Count; j++)
                                    {
                                        NTech t = teches.techs[j] as NTech;
                                        if (t != null)
                                        {
                                            tech.techMapShip[t.gid] = t.lvl;
                                        }
                                    }
                                }
                                cell.buildingFeatures = tech;
                                break;
                            }
                            case 3:
                            {
                                DBBuildingFeatureArsenal arsenal = new DBBuildingFeatureArsenal();
                                arsenal.startCooldownTime = nbd.begin_army_time;
                                arsenal.finishCooldownTime = nbd.end_army_time;
                                // The times are taken as milliseconds and divided with integer
                                // division, so a start of 10000 and an end of 70500 give 60
                                // seconds.
                                arsenal.totalCooldownSec = (arsenal.finishCooldownTime - arsenal.startCooldownTime) / 1000;
                                arsenal.creatingShips = new ArrayList();
                                if (army_produtes != null && army_produtes.army_productings != null)
                                {
                                    for (int j = 0; j < army_produtes.army_productings.Count; j++)
                                    {
                                        NProducte prod = army_produtes.army_productings[j] as NProducte;
                                        if (prod != null)
                                        {
                                            // Each arsenal keeps only the production entries whose
                                            // building_id matches its own client id.
                                            if(cell.bid != prod.building_id)
                                            {
                                                continue;
                                            }
                                            DBIslandUnit iu = new DBIslandUnit();
                                            iu.type = 1000;
                                            iu.gid = prod.gid;
                                            iu.isLock = false;
                                            // Units in production always get level 1, whatever
                                            // their final level will be.
                                            iu.lev = 1;
                                            iu.num = prod.num;
                                            iu.bid = prod.building_id;
                                            arsenal.creatingShips.Add(iu);
                                        }
                                    }
                                }
                                cell.buildingFeatures = arsenal;
                                break;
                            }
                            case 4:
                            case 5:
                            {
                                DBBuildingFeatureRes res = new DBBuildingFeatureRes();
                                res.beginTime = nbd.pro_res_beg_time;
                                res.resProc = nbd.cur_pro_res;
                                cell.buildingFeatures = res;
                                break;
                            }
                            default:
                            {
                                cell.buildingFeatures = null;
                                break;
                            }
                        }
                        // The cell already at an index is replaced only if its gid is 0 or the
                        // incoming building has gid 1. Otherwise the earlier building stays and an
                        // error is logged. A pos_index outside the pre-filled range has no entry
                        // yet, so it is simply added.
                        if(island.layoutOfDock[nbd.pos_index] != null)
                        {
                            DBIslandGridCell _ocell = (DBIslandGridCell)island.layoutOfDock[nbd.pos_index];
                            if(_ocell.gid == 0 || cell.gid == 1)
                            {
                                island.layoutOfDock[nbd.pos_index] = cell;
                            }
                            else
                            {
                                Debug.LogError("same pos =="+_ocell.gid + "    " + _ocell .gIndex);
                            }
                        }
                        else
                        {
                            island.layoutOfDock[nbd.pos_index] = cell;
                        }
                    }
                }
            }
        }
        return island;
    }

    /// <summary>
    /// A null clan gives a null result, not an empty alliance. Members are appended to the list
    /// that a new DBAlliance already holds, so that list must exist. Each element of members must
    /// be an NClanMember, because of the direct cast.
    /// </summary>
    public static DBAlliance transAlliance(NClan clan,ArrayList members)
    {
        if (clan == null)
        {
            return null;
        }
        DBAlliance da = new DBAlliance();
        da.desc = clan.desc;
        da.name = clan.cname;
        da.flag = clan.icon;
        da.currMembers = clan.curNum;
        da.maxMembers = clan.maxNum;
        da.addAttack = clan.pointAtt;
        da.addHP = clan.pointHP;
        da.id = clan.ccid;
        da.eachHP = clan.eachHP;
        da.eachAtt = clan.eachAtt;
        da.nextLevGold = clan.maxGold;
        da.nextLevOil = clan.maxOil;
        da.curGold = clan.curGold;
        da.curOil = clan.curOil;
        DBAllianceMember m = null;
        if(members != null)
        {
            for (int i = 0; i < members.Count; i++)
            {
                NClanMember member = (NClanMember)members[i];
                m = new DBAllianceMember();
                m.cid = member.ccid;
                m.donateGold = member.donateGold;
                m.donateOil = member.donateOil;
                m.lastDGold = member.lastDGold;
                m.lastDOil = member.lastDOil;
                m.pid = member.pcid;
                m.pName = member.pname;
                m.post = member.post;
                m.renownAll = member.renownAll;
                m.renownWeek = member.renownWeek;
                da.members.Add(m);
            }
        }
        return da;
    }

}
