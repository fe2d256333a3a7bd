/*
 * Scene singleton that exposes the three coin curves and the parent objects for coins and hills;
 * the constructor sets self.
 */
using UnityEngine;

public class SExpCfg : MonoBehaviour
{
    public static SExpCfg self;
    public AnimationCurve ACurve;
    public AnimationCurve cACurve;
    public AnimationCurve sACurve;

    public GameObject goldsRoot;
    public GameObject hillsRoot;

    public SExpCfg()
    {
        self = this;
    }
}
