/*
 * Two pools that both hand out SAttackAirRaid components, cloned from different fixed prefabs
 * while ignoring key; a failed clone or lookup is logged and yields null.
 */
using UnityEngine;
using System;
public class AttackAirRaidPool : AbstractObjectPool<SAttackAirRaid>
{
    public AttackAirRaidPool()
    {
    }
    public override SAttackAirRaid createObject(string key)
    {
        try
        {
            GameObject go = Utl.cloneRes("prefab/Effect/AttackAirRaidMagic");
            return go.GetComponent<SAttackAirRaid>();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            return null;
        }
    }
}

public class AttackIceBulletPool : AbstractObjectPool<SAttackAirRaid>
{
    public AttackIceBulletPool()
    {
    }
    public override SAttackAirRaid createObject(string key)
    {
        try
        {
            GameObject go = Utl.cloneRes("prefab/Effect/AttackIceBullet");
            // Pooled ice bullets reuse the SAttackAirRaid component type, so callers treat them
            // like air raid attacks.
            return go.GetComponent<SAttackAirRaid>();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            // Null is returned after logging, so callers must handle a missing object.
            return null;
        }
    }
}
