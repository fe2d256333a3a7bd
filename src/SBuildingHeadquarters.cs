/// <summary>
/// Applies resource changes to both the island data and the global island info, checking the totals
/// for desync. While the headquarters takes damage, it lets the battle take stored gold and oil in
/// proportion to the hitpoints lost, carrying fractions between hits.
/// </summary>
public class SBuildingHeadquarters : SBuilding
{

    public int storeGold = 0;

    public int storeOil = 0;
    float robGoldRes = 0;
    float robOilRes = 0;

    /// <summary>
    /// Negative amounts spend resources; in NPC edit mode any negative amount is refused. A
    /// negative total afterwards is treated as a desync: it is logged, an alert is shown and the
    /// client goes offline.
    /// </summary>
    public void storageRes(long gold, long oil, bool notifyBuilding = true)
    {
        if (GlVar.newGuidMode) return;
        if (GlVar.isEditNPC)
        {
            if (gold < 0 || oil < 0)
                return;
        }

        SIsland.self.data.oil += oil;
        SIsland.self.data.gold += gold;
        GlVar.islandInfor.oil += oil;
        GlVar.islandInfor.gold += gold;

        if (NPanelMain._self != null && NPanelMain._self.isActive)
        {
            NPanelMain._self.refreshRes();
        }
        if (notifyBuilding)
            SIsland.self.productRes();

        if (GlVar.islandInfor.oil < 0 || GlVar.islandInfor.gold < 0)
        {
            UnityEngine.Debug.LogError(Utl.getLocString("ResNotSyn") + "       " + gold + "    " + oil);
            NAlertTxt.add(Utl.getLocString("ResNotSyn"), UnityEngine.Color.red);
            Main.self.onOffline();
        }
    }
    /// <summary>
    /// "g" means gold; any other type is stored as oil.
    /// </summary>
    public void storageRes(string resType, long res)
    {
        if (resType == "g")
        {
            storageRes(res, 0);
        }
        else
        {
            storageRes(0, res);
        }
    }

    public SBuildingHeadquarters()
    {
    }
    #region init

    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
        robGoldRes = 0;
        robOilRes = 0;
        storeGold = 0;
        storeOil = 0;
    }
    #endregion

    public UnityEngine.Transform door;
    long onHurtTimes = 0;
    public override void onHurt(int hurt)
    {

        // Collect effects and sounds play at most once every three seconds.
        if (Utl.nowMS() - onHurtTimes > 3000)
        {
            onHurtTimes = Utl.nowMS();
            SCollectRes.play(transform.position + UnityEngine.Vector3.up * 2, "g", 4);
            Utl.playSound("aif/coins_collect_01", 5, 1);
            SCollectRes.play(transform.position + UnityEngine.Vector3.up * 2, "o", 4);
            Utl.playSound("aif/elixir_collect_02", 5, 1);
        }

        if (hurt > 0 && currHP > 0)
        {
            // Damage is capped at the remaining HP so the stolen share matches the HP actually
            // lost; base.onHurt receives the capped value.
            if (currHP - hurt < 0)
                hurt = currHP;
            float jian = (float)hurt / attr.Hitpoints;
            jian = jian > 1 ? 1 : jian;
            robGoldRes += storeGold * jian;
            robOilRes += storeOil * jian;
            // Whole units are robbed with a 0.1 allowance for float drift, and the fraction is
            // kept. Example: 1000 stored gold, 5000 HP and 12 damage accrue 2.4, so 2 is robbed
            // and 0.4 kept; 0.95 would rob 1 and keep -0.05.
            if (robGoldRes + 0.1f >= 1)
            {
                FBattle.self.robRes("g", (long)(robGoldRes + 0.1f));
                robGoldRes -= (long)(robGoldRes + 0.1f);
            }
            if (robOilRes + 0.1f >= 1)
            {
                FBattle.self.robRes("o", (long)(robOilRes + 0.1f));
                robOilRes -= (long)(robOilRes + 0.1f);
            }
        }

        base.onHurt(hurt);
    }
    public override void clean()
    {
        // Resetting the throttle lets the next hit play its effects at once.
        onHurtTimes = 0;
        base.clean();
    }
}
