/*
 * In normal mode, revives each dead hero whose respawn time has passed whenever the building is
 * initialised; its other overrides just forward to SBuilding.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 自动重生英雄
/// </summary>
public class SBuildingHeroDoor : SBuilding
{
    public SBuildingHeroDoor()
    {

    }

    public override bool candownlevel()
    {
        return base.candownlevel();
    }

    public override bool canUpgrade()
    {
        return base.canUpgrade();
    }

    public override void canUpgradeState()
    {
        base.canUpgradeState();
    }

    public override void combineBody()
    {
        base.combineBody();
    }

    public override void doFinishUpgrade()
    {
        base.doFinishUpgrade();
    }

    public override void IamDead()
    {
        base.IamDead();
    }

    public override void onFinishRepair()
    {
        base.onFinishRepair();
    }

    public override void refreshEffect()
    {
        base.refreshEffect();
    }
    #region init
    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
        if (GlVar.gameMode == GameMode.normal)
        {
            refreshHeroState();
        }
    }
    #endregion

    /// <summary>
    /// Remaining time is deadTime plus the hero's level-1 BuildTimeS minus now. Example: BuildTimeS
    /// 600 and deadTime 700 s ago give -100 s, so the hero is renewed on the server, set to normal
    /// and the island saved. Heroes are copied to a list first because the loop writes back into
    /// the hero maps.
    /// </summary>
    void refreshHeroState()
    {

        DBWarUnit temp = null;
        ArrayList list = new ArrayList();
        list.AddRange(GlVar.islandInfor.heros.Values);
        foreach (DBHero info in list)
        {

            if (info.state == (int)HeroState.died)
            {
                temp = DBCFWarUnit.getbyGIDAndLev(info.gid, 1);
                long restTimeMS = temp.BuildTimeS * 1000;
                long nowTime = info.deadTime - Utl.nowMS() + restTimeMS;
                if (nowTime <= 0)
                {
                    Net.renewHero(info.gid, 0);
                    info.state = (int)HeroState.normal;
                    GlVar.islandInfor.heros[info.gid] = info;
                    SIsland.self.data.heros[info.gid] = info;
                    DBUtl.saveIsland(GlVar.islandInfor);
                }
            }

        }
        list.Clear();
        list = null;
    }
}
