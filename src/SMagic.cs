/*
 * Runs a one-shot spell placed at a map position: init loads its DBMagic row, playMagic starts one
 * of three behaviours chosen by attr.GID, and doAttack applies each step. GID 3000 drops AttackNum
 * timed pooled bombs, and each landing deals area damage. GID 3001 deals area damage AttackNum
 * times on a timer. GID 3002 applies Violent to nearby ships every half second until attr.Time ms
 * pass. The paths end in finishPlayMagic, which returns the pooled range ring and calls clean to
 * cancel pending Invokes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class SMagic : SUnit
{
	/// <summary>
	/// Spell row for this gid and level; the branches read GID, AttackNum, AttackSpeed (ms), Area
	/// (hundredths of a unit) and Damage from it.
	/// </summary>
	public new DBMagic attr;
	/// <summary>
	/// Counts hits dealt so far in the 3000 and 3001 paths; compared with attr.AttackNum to decide
	/// when to finish.
	/// </summary>
	int times = 0;
	Vector3 attackPos = Vector3.zero;
	/// <summary>
	/// Start of the 3002 effect in milliseconds (file time / 10000), compared with attr.Time in
	/// _doAttack4Stay.
	/// </summary>
	long begainStayTime = 0;

    private SEffect effect = null;
    /// <summary>
    /// Pooled ring showing the area; borrowed lazily in doAttack and given back in finishPlayMagic
    /// or clean.
    /// </summary>
    SRange range = null;
	public SMagic()
	{
		
	}

    public override void init(int type, int gid, int lev, bool isOffense)
	{
		this.type = type;
		this.gid = gid;
		this.lev = lev;
		this.isOffense = isOffense;
	}

	public void init(int gid, int lev, Vector3 pos)
	{
		init(8, gid, lev, true);
		this.gid = gid;
		// Level is clamped to at least 1 before the lookup, so lev 0 or -2 loads the level-1 row.
		this.lev = lev <= 0 ? 1 : lev;
		attr = DBCFMagic.getbyGIDAndLev (gid, this.lev);
		times = 0;
		begainStayTime = 0;
		attackPos = pos;
		// Height is pinned to 1 whatever pos.y was, and the object is moved there so later damage
		// and ring centres use this point.
		attackPos.y = 1;
		transform.position = attackPos;
	}

	public void playMagic()
	{
		if (attr.GID == 3000)
		{//空袭
			// Schedules every bomb up front: with AttackNum 3 and AttackSpeed 500, drops fire at
			// 0, 0.5 and 1.0 s. The CancelInvoke in clean drops any that have not fired yet.
			for (int i=0; i<attr.AttackNum; i++)
			{
				Invoke ("playAirRaidMagic", i * ((float)attr.AttackSpeed / 1000f));
			}
		}
		else if (attr.GID == 3001)
		{//治愈
			Vector3 pos = attackPos;

			effect = SEffect.play("AttackCureMagic", pos, null, null, false);

			// The first step runs at once; the repeats are driven from doAttack.
			doAttack(null);
		}
		else if (attr.GID == 3002)
		{//野性
			effect = SEffect.play("AttackWildMagic", attackPos, null, null, false);
			
			doAttack(null);
		}
	}

	void playAirRaidMagic()
	{
		// Random X/Z offset within the spell area, converted from hundredths: Area 300 gives
		// offsets between -3 and 3 units.
		float offsetX = NumEx.NextInt(-attr.Area, attr.Area)/100f;
		float offsetZ = NumEx.NextInt(-attr.Area, attr.Area)/100f;
		Vector3 pos = attackPos + new Vector3(offsetX, 0, offsetZ);
        SAttackAirRaid go = SEffectPool.attackAirRaidPool.borrowObject(string.Empty);
		Utl.playSound ("aif/BombFly");

        // The pooled bomb calls doAttack when it lands and carries pos as its callbackPara, which
        // doAttack reads back.
        go.play(pos, 1f, new DelegateWithParam(doAttack), pos);
	}

	public override void doAttack()
	{
        
	}

	/// <summary>
	/// Applies one step of the spell chosen by attr.GID. For 3000, obj is the landed
	/// SAttackAirRaid; for the others obj is null, and the step starts a repeating or timed loop.
	/// </summary>
	public void doAttack (object obj)
	{
		if (attr.GID == 3000)
		{
			Utl.playSound ("aif/Bombomb");

			Vector3 pos = transform.position;
			
			// A null obj falls back to the spell's own position for the splash effect.
			if (obj != null)
			{
				pos = (Vector3)(obj as SAttackAirRaid).callbackPara;
			}
			
			SGrid4Terrain.TerrainType type = SGrid4Terrain.self.getTerranType (pos);

			if (type == SGrid4Terrain.TerrainType.ground)
			{
				SEffect.play ("BombLandmine", pos);
			}
			else
			{
				SEffect.play ("BombWaterMine", pos);
			}
			// Each landed bomb counts as one hit.
			_doAttack4Times1 ();
		}
		else if (attr.GID == 3001)
		{
			Utl.playSound ("aif/CureMagic");
			
			// Reuses the ring if an earlier call already borrowed one.
			if (range == null)
			{
                range = SEffectPool.rangePool.borrowObject(string.Empty);
			}
			range.transform.localScale = Vector3.one;
			range.show (transform.position, 0.1f, damageRadius, 1.0f, Utl.newColor (0, 255, 0, 100), false);

			_doAttack4Times2 ();
		}
		else if (attr.GID == 3002)
		{
			Utl.playSound ("aif/WildMagic");
			
			if (range == null)
			{
                range = SEffectPool.rangePool.borrowObject(string.Empty);
			}
			range.transform.localScale = Vector3.one;
			range.show (transform.position, 0.1f, damageRadius, 1.0f, Utl.newColor (255, 0, 0, 100), false);

			// ToFileTime counts 100 ns ticks, so dividing by 10000 gives milliseconds.
			begainStayTime = DateTime.Now.ToFileTime () / 10000;
			_doAttack4Stay ();
		}
	}

	void _doAttack4Times1()
	{
		times ++;
		_doTargetHurt ();
	    
		if (times >= attr.AttackNum)
		{
            finishPlayMagic();
		}
	}

	void _doAttack4Times2()
	{
		// The first hit is immediate, then one hit follows per AttackSpeed ms. With AttackNum 4,
		// hits land at 0, 1x, 2x and 3x AttackSpeed, and the fifth call finishes.
		if (times < attr.AttackNum)
		{
			_doTargetHurt ();
			times ++;
			Invoke ("_doAttack4Times2", ((float)attr.AttackSpeed / 1000f));
		}
		else
		{
            finishPlayMagic();
		}
	}

	void _doAttack4Stay()
	{
		DateTime now = DateTime.Now;

        // Re-checks elapsed ms against attr.Time every 0.5 s; Time 2000 gives about five passes
        // before finishing.
        if (now.ToFileTime() / 10000 - begainStayTime <= attr.Time)
		{
			if (damageRadius > 0)
			{
				Vector2 center = new Vector2(transform.position.x, transform.position.z);
				ArrayList units = FPublic.getUnitsInRadius(center, damageRadius, false);
	            foreach (SShip unit in units)
	            {
					// Each pass gives every unit in range the full attr.Time as the Violent
					// duration.
					unit.Violent(attr.AddMoveSpeed, attr.AddAttackSpeed, attr.AddAttackPower, attr.Time);
	            }
			}
			
			Invoke ("_doAttack4Stay", 0.5f); 
		}
		else
		{
            finishPlayMagic();
		}
	}

    void finishPlayMagic()
    {
        // Range is returned and nulled here, so the same check in clean then does nothing.
        if (range != null)
        {
            SEffectPool.rangePool.returnObject(range);
            NGUITools.SetActive(range.gameObject, false);
        }
        range = null;
        clean();
    }

	public override void clean()
	{
		base.clean ();
		// Stops every pending Invoke on this object, including unfired bombs and the timed loops.
		CancelInvoke ();
		if (effect != null)
			effect.onFinish (null);
		effect = null;

		if (range != null)
		{
            SEffectPool.rangePool.returnObject(range);
            NGUITools.SetActive(range.gameObject, false);
		}
		range = null;
	}

	/// <summary>
	/// Area is stored in hundredths: Area 250 gives a radius of 2.5.
	/// </summary>
	float damageRadius { get { return attr.Area / 100.0f; } }

    public virtual void _doTargetHurt()
    {

        int hurt = attr.Damage;
        bool isEnemy = true;

        // The sign of Damage chooses which side is searched: a positive value looks for enemies,
        // zero or negative for own units.
        if (hurt > 0)
        {
            isEnemy = true;
        }
        else
        {
            isEnemy = false;
        }

        if (damageRadius > 0)
        {
            Vector2 center = new Vector2(transform.position.x, transform.position.z);
            ArrayList units = FPublic.getUnitsInRadius(center, damageRadius, isEnemy);

            foreach (SUnit unit in units)
            {
				// Bombs from the 3000 spell skip flying ships.
				if (attr.GID == 3000 && 
				    unit.isShip && (unit as SShip).attr.IsFlying)
				{
					continue;
				}

                hurt = attr.Damage;

                unit.onHurt(hurt);
                unit.onRelaseTarget(null);
            }
        }
    }

	/// <summary>
	/// The spell is not a combat unit, so the SUnit targeting and hurt/death callbacks are left
	/// empty.
	/// </summary>
	public override void doSearchTarget ()
	{

	}
	
	public override void onBeTarget (SUnit unit)
	{
		
	}
	
	public override void onRelaseTarget (SUnit unit)
	{
		
	}

	public override void onHurt (int hurt)
	{
		
	}

	public override void onDead ()
	{
		
	}
}
