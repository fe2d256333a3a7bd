/*
 * Builds a random route of straight, axis-aligned legs and writes their end points into
 * route.KeyTradeRouteNodes. Leg lengths are drawn between the given bounds until their sum reaches
 * totalLen. The legs switch between the X and Z axes at each step. The starting point at the
 * origin is not stored as a node.
 */
using UnityEngine;

public class SExpShipParkourRoute : MonoBehaviour
{
    public MyTradeRoute route;
    public static SExpShipParkourRoute self;
    private Transform tr;

    /// <summary>
    /// Caches the GameObject's Transform after the first read and hides the inherited transform
    /// member.
    /// </summary>
    public Transform transform
    {
        get
        {
            if (tr == null)
            {
                tr = gameObject.transform;
            }
            return tr;
        }
    }

    public SExpShipParkourRoute()
    {
        self = this;
    }

    public void create(float totalLen, int minStraightLen, int maxStraightLen)
    {

        #region 初始化参数与校准
        if (totalLen <= 0)
        {
            return;
        }

        // Swaps the bounds without a temporary; for min 30 and max 10, min becomes 40, max becomes
        // 40 - 10 = 30, then min becomes 40 - 30 = 10.
        if (minStraightLen > maxStraightLen)
        {
            minStraightLen = maxStraightLen + minStraightLen;
            maxStraightLen = minStraightLen - maxStraightLen;
            minStraightLen = minStraightLen - maxStraightLen;
        }
        #endregion

        float length = 0;
        //直线长度
        int straightLen = 0;
        //第一个点
        Vector3 lastKeyPoint = Vector3.zero;
        //第二个点
        Vector3 keyPoint = Vector3.zero;
        //第三个点
        Vector3 newKeyPoint = Vector3.zero;



        route.UndoAdd();
        route.KeyTradeRouteNodes.Clear();

        #region 计算 一段一段的直线路径
        while (true)
        {
            // Length is summed at the top of the loop, so the last leg added is counted on the
            // next pass before the check; on the first pass both points are at the origin and add
            // 0.
            length += Vector3.Distance(lastKeyPoint, keyPoint);
            if (length >= totalLen)
            {
                break;
            }
            straightLen = NumEx.NextInt(minStraightLen, maxStraightLen);
            // Shortens the last leg to the remaining length, rounded up; with totalLen 100, 65
            // already used and 38 drawn, the leg becomes 35, and the next pass reaches 100 and
            // stops.
            straightLen = straightLen + length > totalLen ? Mathf.CeilToInt(totalLen - length) : straightLen;
            // A leg runs along X when the previous two points share X and along Z otherwise, so
            // the axis alternates. Whether the length is even or odd picks one of the two opposite
            // directions on that axis.
            newKeyPoint = keyPoint;

            //偶数，向左转
            if (straightLen % 2 == 0)
            {
                //x偏移
                if (lastKeyPoint.x == keyPoint.x)
                {
                    //z偏移
                    if (keyPoint.x - lastKeyPoint.x > 0)
                    {
                        newKeyPoint.x += straightLen;
                    }
                    else
                    {
                        newKeyPoint.x -= straightLen;
                    }
                }
                else
                {
                    if (keyPoint.z - lastKeyPoint.z > 0)
                    {
                        newKeyPoint.z -= straightLen;
                    }
                    else
                    {
                        newKeyPoint.z += straightLen;
                    }
                }
            }
            //基数向右转
            else
            {
                //x偏移
                if (lastKeyPoint.x == keyPoint.x)
                {
                    if (keyPoint.x - lastKeyPoint.x > 0)
                    {
                        newKeyPoint.x -= straightLen;
                    }
                    else
                    {
                        newKeyPoint.x += straightLen;
                    }
                }
                else
                {
                    if (keyPoint.z - lastKeyPoint.z > 0)
                    {
                        newKeyPoint.z += straightLen;
                    }
                    else
                    {
                        newKeyPoint.z -= straightLen;
                    }
                }
            }

            route.KeyTradeRouteNodes.Add(newKeyPoint);
            lastKeyPoint = keyPoint;
            keyPoint = newKeyPoint;
        }
        #endregion
        route.resetKeyTradeRouteNodes();
        route.mRebuild = true;
    }
}
