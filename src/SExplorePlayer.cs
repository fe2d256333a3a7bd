/*
 * The player ship for the exploring mode, reached through the static self. It keeps the saved
 * level and round state in a DBUsr and looks up the matching level row as mAttr. It starts and
 * ends rounds by toggling the ShipController and resetting gold and the countdown. Each frame it
 * turns the arrow toward the nearest active gold coin under goldsRoot.
 */
using UnityEngine;

public class SExplorePlayer : MonoBehaviour
{
    public static SExplorePlayer self;
    public GameObject body;
    public GameObject arrow;


    private bool isPlaying;

    public DBUsr data = new DBUsr();

    private DBLevCfg _mAttr;
    public DBLevCfg mAttr
    {
        // Fetched once from DBCFLevCfg for the current level and then cached; a later change to
        // data.lev does not change it unless mAttr is assigned.
        get
        {
            if (_mAttr == null)
            {
                _mAttr = DBCFLevCfg.getbyLev(data.lev);
            }
            return _mAttr;
        }
        set { _mAttr = value; }
    }


    public ShipController shipController
    {
        get { return GetComponent<ShipController>(); }
    }


    public SExplorePlayer()
    {
        self = this;
    }

    public void init()
    {
        isPlaying = true;
        shipController.enabled = true;

        // TimeLimitM is in minutes, so level 0 gives 180 seconds.
        data.leftTime = mAttr.TimeLimitM * 60;
        data.gold = 0;
    }

    public void resetShip()
    {
        // Replaces the model under body with the prefab named after the level, such as ship_3 for
        // level 3; at level 0 nothing is changed.
        if (data.lev > 0)
        {
            for (int i = 0; i < body.transform.childCount; i++)
            {
                GameObject.Destroy(body.transform.GetChild(i).gameObject);
            }
            GameObject go = Utl.cloneRes("prefab/scene/ship/ship_" + (data.lev));
            if (go != null)
            {
                go.transform.parent = body.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    public void end()
    {
        isPlaying = false;
        shipController.enabled = false;

        data.gold = 0;
        data.leftTime = mAttr.TimeLimitM * 60;
    }

    /// <summary>
    /// Pausing only stops steering; isPlaying stays true, so the arrow keeps tracking coins.
    /// </summary>
    public void pause()
    {
        shipController.enabled = false;
    }

    public void rePlay()
    {
        shipController.enabled = true;
    }

    void Update()
    {
        if (isPlaying && SExpCfg.self.goldsRoot.transform.childCount > 0)
        {
            tmpTr = getNearstGold();
            if (tmpTr != null)
            {
                Vector3 goPos = tmpTr.transform.position;
                // The Vector2 becomes (x, z, 0) here and is narrowed back when passed on, so the
                // angle is taken on the X-Z plane before the 180-degree offset is added.
                Vector3 myPos = new Vector2(arrow.transform.position.x, arrow.transform.position.z);
                float angle = Utl.calculateAngle(myPos, new Vector2(goPos.x, goPos.z));
                arrow.transform.eulerAngles = new Vector3(0, angle + 180, 0);
            }
        }
    }

    private Transform tmpTr;
    Transform getNearstGold()
    {
        Transform tmpTarget = null;
        Transform target = null;
        float tmpDis = 0;
        float dis = 0;
        for (int i = 0; i < SExpCfg.self.goldsRoot.transform.childCount; i++)
        {
            tmpTarget = SExpCfg.self.goldsRoot.transform.GetChild(i);
            if (tmpTarget.gameObject.activeSelf)
            {
                dis = Vector3.Distance(tmpTarget.position, self.transform.position);
                // tmpDis starts at 0, so the first active child is always taken and later ones
                // replace it only when closer; with no active child the result is null.
                if (dis < tmpDis || tmpDis < 0.001f)
                {
                    tmpDis = dis;
                    target = tmpTarget;
                }
            }
        }
        return target;
    }

    public void upgrade()
    {
        // Goes through the lev property, which saves the new level and caps it at 8.
        data.lev++;
    }
}
