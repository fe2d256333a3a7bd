/*
 * An obstacle hill that moves itself to a random point 50 to 90 units from the player whenever a
 * gold coin's collider touches its trigger, which moves hills off coins.
 */
using UnityEngine;

public class SCellHill : SCell
{
    public override void collectGold()
    {

    }

    private bool isOnTriggerde;
    public override void init(Vector3 pos)
    {
        isOnTriggerde = false;
        base.init(pos);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<SCellGold>() != null)
        {
            isOnTriggerde = true;
            int dis = NumEx.NextInt(50, 90);
            // init also restarts SCell's distance check from the new spot.
            init(ExpUtl.getArondPos(SExplorePlayer.self.transform, dis));
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (isOnTriggerde)
        {
            return;
        }
        if (other.GetComponent<SCellGold>() != null)
        {
            isOnTriggerde = true;
            int dis = NumEx.NextInt(50, 90);
            init(ExpUtl.getArondPos(SExplorePlayer.self.transform, dis));
        }
    }
}
