/*
 * Two pools whose createObject clones an effect prefab and returns its component: SEffect from the
 * prefab named by key, SRange always from the fixed Range prefab.
 */
using UnityEngine;
using System;

public class EffectPubPool : AbstractObjectPool<SEffect>
{
    public EffectPubPool()
    {
    }
    public override SEffect createObject(string key)
    {
        try
        {
            GameObject go = Utl.cloneRes("prefab/Effect/" + key);
            return go.GetComponent<SEffect>();
        }
        catch (Exception ex)
        {
            // Any exception while cloning or reading the component is swallowed, so callers get
            // null.
            return null;
        }
    }
}

public class RangePool : AbstractObjectPool<SRange>
{
    public RangePool()
    {
    }
    /// <summary>
    /// The key is ignored, so every pooled range comes from the same prefab.
    /// </summary>
    public override SRange createObject(string key = "")
    {
        try
        {
            GameObject go = Utl.cloneRes("prefab/Effect/Range");
            return go.GetComponent<SRange>();
        }
        catch (Exception ex)
        {
            return null;
        }
    }
}
