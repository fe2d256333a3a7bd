/*
 * Pools FBullet components, cloning each new one from the prefab/Effect resource named by key.
 */
using UnityEngine;

public class BulletPool : AbstractObjectPool<FBullet>
{
    public BulletPool()
    {
    }
    public override FBullet createObject(string key = null)
    {
        GameObject go = Utl.cloneRes("prefab/Effect/" + key);
        return go.GetComponent<FBullet>();
    }
}
