/*
 * Pools for monster attack visuals, each cloning a fixed prefab and ignoring key: Arrow3DPool
 * returns the cloned GameObject itself, TrapMonsterAttackPool its STrapMonsterAttack component.
 */
using UnityEngine;

public class Arrow3DPool : AbstractObjectPool<GameObject>
{
    public Arrow3DPool()
    {
    }
    public override GameObject createObject(string key = null)
    {
        GameObject go = Utl.cloneRes("prefab/Effect/Arrow3D");
        return go;
    }
}

public class TrapMonsterAttackPool : AbstractObjectPool<STrapMonsterAttack>
{
    public TrapMonsterAttackPool()
    {
    }
    public override STrapMonsterAttack createObject(string key = null)
    {
        GameObject go = Utl.cloneRes("prefab/Effect/MonsterAttack");
        return go.GetComponent<STrapMonsterAttack>();
    }
}
