using UnityEngine;

/// <summary>
/// Base for pooled scene objects placed around the ship; hills recycle themselves once the ship
/// moves far enough away.
/// </summary>
public class SCell : MonoBehaviour
{
    public GameObject body;

    public virtual void init(Vector3 pos)
    {
        transform.position = pos;

        gameObject.SetActive(true);

        // Restarts the distance check so a reused hill never carries two pending timers.
        if (isHill)
        {
            CancelInvoke("hideMySelf");
            hideMySelf();
        }
    }



    public virtual void collectGold()
    {
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void hideMySelf()
    {
        CancelInvoke();
        // Within maxDis of the ship the object stays and is checked again two seconds later.
        if (Vector3.Distance(transform.position, SExplorePlayer.self.transform.position) > GLExpvar.maxDis)
        {
            if (isHill)
            {
                GLExpvar.cellHillPool.returnObject((SCellHill)this);
            }
            gameObject.SetActive(false);

            //如果是黄岩石，则将他放置在身边，循环使用
            if (isHill)
            {
                // A hill far behind the ship is returned, then borrowed back (the pool's top) and
                // placed 70 to 90 units away in a random direction, so the ship always has
                // obstacles nearby and the pool never lends a hill in use.
                int dis = NumEx.NextInt(70, 90);
                GLExpvar.cellHillPool.borrowObject().init(ExpUtl.getArondPos(SExplorePlayer.self.transform, dis));
            }
        }
        else
        {
            Invoke("hideMySelf", 2);
        }

    }

    public bool isHill
    {
        get { return this is SCellHill; }
    }

    public bool isGold
    {
        get { return this is SCellGold; }
    }
}
