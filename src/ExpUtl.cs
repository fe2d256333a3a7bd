/*
 * Places collectible gold coins in curved rows around the player ship and clears them again.
 * getArondPos picks a point on a horizontal circle around a transform. initGolds takes coins from
 * GLExpvar.cellGoldPool, puts them under goldsRoot and lays them out along one of the three curves
 * in SExpCfg. cleanGolds hands each active coin back to the pool and hides it.
 */
using UnityEngine;

public class ExpUtl
{

    /// <summary>
    /// Random-angle overload; the angle is drawn as a whole number of degrees.
    /// </summary>
    public static Vector3 getArondPos(Transform target, float r)
    {
        int angle = NumEx.NextInt(0, 360 - 1);
        return getArondPos(target, angle, r);
    }

    /// <summary>
    /// angle单位为角度
    /// </summary>

    public static Vector3 getArondPos(Transform target, float angle, float r)
    {
        // Moves only along X and Z and keeps the target's height; for example, angle 90 and r 10
        // around (0, 0, 0) gives about (0, 0, 10).
        Vector3 pos = target.position;
        pos = new Vector3(pos.x + Mathf.Cos(angle * Mathf.PI / 180) * r, pos.y, pos.z + Mathf.Sin(angle * Mathf.PI / 180) * r);
        return pos;
    }

    public static void initGolds()
    {
        int len = GLExpvar.maxGoldTimes;
        for (int i = 0; i < len; i++)
        {
            // Cycles through the three curves: batch 0 uses ACurve, batch 1 cACurve, batch 2
            // sACurve, and batch 3 ACurve again.
            int rType = i % 3;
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
            initGolds(curve);
        }
    }

    public static void initGolds(AnimationCurve curve)
    {
        //先算出一个中心点
        int rt = NumEx.NextInt(30, 50);
        Vector3 pos = getArondPos(SExplorePlayer.self.transform, rt);
        Vector3 goPos = Vector3.zero;
        //遍历价值数组
        for (int i = 0; i < GLExpvar.maxGoldNum; i++)
        {

            // t runs from 0 up to just below 1; with maxGoldNum 10, coin 5 has t 0.5 and sits 25
            // units along X from the centre and 50 times curve(0.5) along Z.
            float t = (float)i / GLExpvar.maxGoldNum;
            float ret = curve.Evaluate(t);

            // Subtracting pos.y puts every coin at world height 0, whatever the player's height.
            goPos = pos + new Vector3(t * 50, -pos.y, ret * 50);
            SCell obj = GLExpvar.cellGoldPool.borrowObject();
            obj.transform.parent = SExpCfg.self.goldsRoot.transform;
            obj.init(goPos);
        }
    }

    public static void cleanGolds()
    {
        for (int i = 0; i < SExpCfg.self.goldsRoot.transform.childCount; i++)
        {
            if (SExpCfg.self.goldsRoot.transform.GetChild(i).gameObject.activeSelf)
            {
                SCellGold obj = SExpCfg.self.goldsRoot.transform.GetChild(i).GetComponent<SCellGold>();
                if (obj != null)
                {
                    if (obj.gameObject.activeSelf)
                    {
                        GLExpvar.cellGoldPool.returnObject(obj);
                        NGUITools.SetActive(obj.gameObject, false);
                    }
                }
            }
        }
    }
}
