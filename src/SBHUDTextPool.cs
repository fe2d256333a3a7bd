/*
 * Pool that creates HUD text objects from the prefHUDText prefab.
 */
using UnityEngine;

public class SBHUDTextPool : AbstractObjectPool<SBHUDText>
{
    public override SBHUDText createObject(string key = null)
    {
        GameObject go = Utl.cloneRes("prefab/ui/other/prefHUDText");
        return go.GetComponent<SBHUDText>();
    }

}
