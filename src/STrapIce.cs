/*
 * Makes the base trap freeze what it hits for FrozenTime/1000 seconds, and shows a cyan ring
 * through a pooled SRange when it strikes. The ring is kept from one attack to the next and is
 * returned to its pool by clean.
 */
using UnityEngine;
using System.Collections;

public class STrapIce : STrap {
	private SRange range;
	
	public override void doTargetHurt()
	{
		int damage = attr.Damage;
		if(damageRadius > 0)
		{
			ArrayList list = FPublic.getUnitsInRadius(this,damageRadius);
			// If an area trap finds no unit in its damage radius, it falls back to the nearest
			// unit in attack range.
			if(list.Count > 0)
			{
				foreach(SUnit unit in list)
				{
					damage = attr.Damage;
					if(unit.type == attr.PreferedTargetType)
					{
						damage *= attr.PreferedTargetDamageMod;
					}
					unit.onHurt(damage);
					unit.Frozen(attr.FrozenTime/1000f);
					unit.onRelaseTarget(this);
				}
			}
			else 
			{
				target = FPublic.getNearestUnit(this,SGrid4Terrain.TerrainType.none);	
				if(inAttackRange(target))	
				{		
					if(target.type == attr.PreferedTargetType)
					{
						damage *= attr.PreferedTargetDamageMod;
					}
					else 
					{
						damage = attr.Damage;
					}
					target.Frozen(attr.FrozenTime/1000f);
					target.onHurt(damage);
					target.onRelaseTarget(this);
				}
			}
		}
		else
		{
			target = FPublic.getNearestUnit(this,SGrid4Terrain.TerrainType.none);	
			if(inAttackRange(target))	
			{		
				if(target.type == attr.PreferedTargetType)
				{
					damage *= attr.PreferedTargetDamageMod;
				}
				else 
				{
					damage = attr.Damage;
				}
				target.Frozen(attr.FrozenTime/1000f);
				target.onHurt(damage);
				target.onRelaseTarget(this);
			}
		}
	}

	public override void doAttack()
	{
		if(range == null)
		{
			range = SEffectPool.rangePool.borrowObject(string.Empty);
		}
		range.transform.localScale = Vector3.one;
		// The ring is drawn with alpha 80 out of 255, so it stays partly see-through.
		range.show(transform.position,0.1f,attackRangeMax,0.5f,Utl.newColor(0, 255,255,80));
		base.doAttack();
	}

	public override void clean ()
	{
		base.clean ();
		if(range != null)
		{
			SEffectPool.rangePool.returnObject(range);
			NGUITools.SetActive(range.gameObject,false);
		}
		range = null;
	}
}
