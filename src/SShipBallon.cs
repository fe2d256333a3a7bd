/*
 * Flies a balloon ship around obstacles in a three-step detour. Each move tick raycasts along the
 * heading; on a hit it saves the destination and climbs 50 units. Once the ray is clear it moves
 * 15 units horizontally toward the saved destination, then `onArriveForward` resumes the trip
 * there. `isClimb`, `oldToPos` and `rayCastDis` hold the detour state, and `clean` resets them. On
 * arrival in attack state it attacks directly, or, for `SShipWallBreaker`, first dives onto the
 * target at triple speed.
 */
using UnityEngine;

public class SShipBallon : SShip
{
    public ParticleSystem particle;
    bool isClimb = false;
	Vector3 oldToPos = Vector3.zero;
	/// <summary>
	/// Probe length is 5 in normal flight and 100 while climbing.
	/// </summary>
	float rayCastDis = 5;
    public override void _doTargetHurt()
    {
        base._doTargetHurt();
    }

    public override void onMove(object obj)
    {
        if (isDead)
        {
            aiPath.stopPathFinding();
            reposition.stop();
			return;
        }


		Vector3 dir = Vector3.zero;
		if (isClimb) {
			dir = oldToPos - transform.position;
		} else {
			dir = reposition.mToPos - transform.position;
		}
		
		// Probes toward the saved destination while climbing and toward the current reposition
		// goal otherwise.
		if (Physics.Raycast (transform.position, dir, out hitInfor, rayCastDis, raycastMask)) {
			if (!isClimb) {
				oldToPos = reposition.mToPos;
				reposition.stop ();
				// Saves the goal and climbs straight up 50 units, with a longer probe so the climb
				// lasts until the obstacle is clear.
				Vector3 backPos = transform.position + Vector3.up * 50;
				rayCastDis = 100;
				
				if (!isPause)
					reposition.enabled = true;
				reposition.repositionNow (backPos, 0.5f, onMove, onArrive, offset, MyReposition.RepsositionType.up, true);
				isClimb = true;
				return;
			}
		} else if (isClimb) {
			reposition.stop ();
			// Climb finished: takes a 15-unit step toward the saved goal with y zeroed, so the
			// step stays level at the new height.
			dir = oldToPos - transform.position;
			dir = dir.normalized * 15;
			dir.y = 0;
			Vector3 forwardPos = transform.position + dir;

			if (!isPause)
				reposition.enabled = true;
			reposition.repositionNow (forwardPos, 0.5f, null, 
				onArriveForward, 
				offset, 
				MyReposition.RepsositionType.move, 
				true);
			isClimb = false;
			rayCastDis = 5;
			return;
		}

		if (state == State.attack) {
			// In attack state, a missing or dead target starts a new search.
			if (target == null || target.isDead) {
				aiPath.stopPathFinding();
				reposition.stop();
				doSearchTarget();
			}

			if (inAttackRange (target)) {
				onArrive (null);
			}

		}
		
    }

    void onArriveForward(object obj)
	{
        if (!isPause)
            reposition.enabled = true;
		// Resumes toward the saved destination and stops within attack range.
		reposition.repositionNow(oldToPos, attackRange, onMove, onArrive, offset,MyReposition.RepsositionType.move, true);
	}

    public override void clean()
    {
		rayCastDis = 5;
		isClimb = false;
        base.clean();
        if (particle != null)
        {
            particle.Clear();
        }
    }

    public override void onEndSearchTarget()
    {
        base.onEndSearchTarget();
    }

    public override void onArrive(object obj)
    {
        // Marks the path as reached so later checks of TargetReached succeed.
        if (!aiPath.TargetReached)
        {
            aiPath.stopPathFinding();
            aiPath.TargetReached = true;
        }
        if (reposition != null)
        {
            reposition.stop();
        }

        isArriveTarget = true;

        if (state == State.attack && target != null && !target.isDead)
        {
            // Wall breakers dive to the target at three times their speed and attack only when
            // they touch it.
            if (this is SShipWallBreaker)
            {
                if (!isPause)
                    reposition.enabled = true;
                reposition.speed = speed * 3;
                reposition.repositionNow(target.transform.position, 0.5f, null, onArrivedTarget, offset, MyReposition.RepsositionType.move, true);
            }
            else 
            {
                doAttack();
            }
            
        }
    }

    void onArrivedTarget(object obj)
    {
        doAttack();
    }
}
