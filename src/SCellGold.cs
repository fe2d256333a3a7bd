/*
 * A gold coin that, when collected, plays its collect animation, adds GLExpvar.goldRate to the
 * player's gold and refreshes the main panel. It triggers an upgrade once the level's gold target
 * is reached. When the animation ends, Update returns the coin to the pool. The static
 * collectCount, shared by all coins, decides when a fresh batch along a random curve is spawned.
 */
using UnityEngine;

public class SCellGold : SCell
{
    public static int collectCount = 0;
    public Animation an;
    public string anc_idle = "jb_idle";
    public string anc_collect = "jb_collect";

    private bool isCllected;

    public override void collectGold()
    {
        // This flag makes a second collect call on the same coin do nothing until init or
        // returnPool clears it.
        if (isCllected)
        {
            return;
        }

        collectCount++;
        base.collectGold();
        an.Play(anc_collect);

        Utl.playSound("aif/coins_collect_01", 5, 1);

        NAlertTxt.add(GLExpvar.goldRate, Color.yellow);
        SExplorePlayer.self.data.gold += GLExpvar.goldRate;
        UIPExploreMain.self().refreshGold();

        //如果金币数达到了，去升级
        if (SExplorePlayer.self.data.gold >= SExplorePlayer.self.mAttr.NeedGold)
        {
            SExplorePlayer.self.upgrade();
            isCllected = true;
        }
        else
        {
            isCllected = true;
        }
    }

    public override void init(Vector3 pos)
    {
        base.init(pos);
        isCllected = false;

        an.transform.localPosition = new Vector3(0, 1, 0);
        an.Play(anc_idle);
    }

    void returnPool()
    {
        isCllected = false;
        gameObject.SetActive(false);
        GLExpvar.cellGoldPool.returnObject(this);
    }

    void Update()
    {
        if (isCllected && !an.isPlaying)
        {
            returnPool();

            // maxGoldNum is the size of one batch from ExpUtl.initGolds, so one new batch appears
            // for every maxGoldNum coins collected, counted across all batches.
            if (collectCount >= GLExpvar.maxGoldNum)
            {
                int rType = NumEx.NextInt(1, 10) % 3;
                AnimationCurve curve = null;
                if (rType == 0)
                {
                    curve = SExpCfg.self.ACurve;
                }
                else if (rType == 1)
                {
                    curve = SExpCfg.self.cACurve;
                }
                else
                {
                    curve = SExpCfg.self.sACurve;
                }
                ExpUtl.initGolds(curve);
                collectCount = 0;
            }
        }
    }
}
