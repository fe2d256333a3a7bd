/*
 * A ground unit that walks its path, taking a jump pose with its body raised while on a wall cell,
 * and that measures its reach against the size of building or wall targets. init wires the path
 * callbacks: onCompletePath may move a path's end before it is walked, onMove reacts to each
 * movement and onArrive returns to idle. showTips keeps rescheduling itself through Invoke until
 * clean cancels every pending invoke.
 */
using UnityEngine;

public class SFigure : SShip
{
	public new const float minEndDis = 0.2f;
		
	public SRoleAction role;

	public SBuilding buildTarget;
	
	[HideInInspector]
	public SUnit wallUnit;
	
	public override void init(int type, int gid, int lev, bool isOffense)
	{		
		state = State.idle;
		
		base.init(type, gid, lev, isOffense);

		setAction(SRoleAction.Action.idel, null);
		
		// The stop distance starts from the raw range, e.g. AttackRange 150 gives 1.5; doWander
		// later replaces it with attackRange.
		aiPath.endReachedDistance = attr.AttackRange / 100.0f;
		aiPath.init(new AICallback(onCompletePath), new AICallback(onMove), new AICallback (onArrive));
		boxCollider.enabled = true;
	}
	
	public float attackRange
	{
		get
		{
			// buildTarget takes precedence over target, and for a building or wall the range
			// becomes its size / 1.7 whatever AttackRange is, e.g. size 3.4 gives 2.0.
			float result = attr.AttackRange / 100.0f;
			SUnit unit = buildTarget;
			unit = (unit == null) ? target : unit;
			if (unit != null)
			{
				if (unit.isBuilding || unit.isWall)
				{
					result = ((SUnitScene) unit).size / 1.7f; 
				}
			}
			
			return result;
		}
	}
	
	public virtual void setAction(SRoleAction.Action action, DelegateWithParam onCompleteMotion)
	{
		role.setAction(action, onCompleteMotion);
	}
	
	public virtual void onCompletePath(object obj)
	{
		Pathfinding.Path p = (Pathfinding.Path)obj;

		try			
		{		
			// When the path's end is still farther from the target than attackRange, it is moved 2
			// units toward the target, e.g. 5 away with range 1.5 leaves it 3 away; an exception
			// is only logged and the path is left as it was.
			if (p.vectorPath.Count > 1)
			{
				Vector3 lastPoint = p.vectorPath[p.vectorPath.Count - 1];
				
				if (Vector3.Distance(lastPoint, aiPath.targetPos) > attackRange)
				{
					Vector3 normalized = aiPath.targetPos - lastPoint;
					lastPoint = lastPoint + normalized.normalized * 2.0f;
					
					p.vectorPath[p.vectorPath.Count-1] = lastPoint;
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.Log(e);
		}
	}
	
	public override void canReachTarget(Pathfinding.Path p)
	{
		base.canReachTarget(p);
	}
	
	public override void _doSearchTarget()
	{
		base._doSearchTarget();
	}
	
	#region Defense
	public override void _doTargetHurt()
	{
		base._doTargetHurt();
	}
	#endregion
	public override void IamDead()
	{
		base.IamDead();
	}
	
	public override void onBeginSearchTarget()
	{
		base.onBeginSearchTarget();
	}
	
	public override void onEndSearchTarget()
	{
		base.onEndSearchTarget();
	}
	
	public override void onMove(object obj)
	{
		// Looked up on every move callback, so body height and the jump or walk action follow the
		// cell currently under the unit; wallUnit keeps the last lookup.
		wallUnit = SGrid4Terrain.self.getUnit(this.transform.position);
		
		if (wallUnit != null && wallUnit.isWall)
		{
			setAction(SRoleAction.Action.jump, null);
			
			mbody.localPosition = Vector3.up * 1.0f;
		}
		else
		{
			mbody.localPosition = Vector3.zero;
			
			setAction(SRoleAction.Action.walk, null);
		}
	}
	
	public override void doWander()
	{
		aiPath.endReachedDistance = attackRange;
		aiPath.wander(SGrid4Terrain.TerrainType.ground);
	}
	
	public override void doAttack()
	{
		base.doAttack();
	}
	
	public override void onArrive(object obj)
	{
		setAction(SRoleAction.Action.idel, null);
		base.onArrive(obj);
	}
	
	#region Penquin
	public virtual void showTips()
	{
		if (TipsGuide.haveTips())
		{
			showStateBar("!!!", Color.white, onClick);
			// The "!!!" bar is hidden after NumEx.NextInt(8, 12) seconds and the next round is
			// queued after NumEx.NextInt(15, 20); clean's CancelInvoke is what ends this loop.
			Invoke("hideStateBar", NumEx.NextInt(8, 12));
		}
		else
		{
			hideStateBar();
		}
		
		Invoke("showTips", NumEx.NextInt(15, 20));
	}
	
	public virtual void onClick(object obj)
	{
		
	}
	
	#endregion
	public override void clean()
	{
		base.clean();
		
		CancelInvoke();
	}
}
