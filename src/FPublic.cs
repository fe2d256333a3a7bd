/*
 * Battle queries build candidate lists from FBattle.self (defense buildings and ships, or offense
 * runShips). They filter those units with isAttackTarget, death state, x/z distance and an
 * optional terrain cell type, and sort the results nearest-first with DistanceComparer2. The
 * single-target helpers scan the same lists and keep the best unit or point. deployCharacter
 * borrows a ship from WarUnitPool, places it under the battle transform and initializes it.
 * someOneJoin and someOneDead make other units call doSearchTarget after the roster changes. Every
 * distance here ignores height by using only the x and z axes.
 */
using UnityEngine;
using System.Collections;

public class FPublic {
	public FPublic() {
	}
	
	/// <summary>
	/// Collects units from the defense buildings and ships when isDefense is true, otherwise from
	/// offense runShips, whose x/z position is within r of pos. There is no attack-type filter and
	/// the result is left unsorted; callers that need an order sort it themselves.
	/// </summary>
	public static ArrayList getUnitsInRadius(Vector2 pos, float r, bool isDefense) {
		ArrayList ret = new ArrayList();
		ArrayList tmpUnits = new ArrayList();
		if(isDefense) {
			tmpUnits.AddRange(FBattle.self.defense.buildings);
			tmpUnits.AddRange(FBattle.self.defense.ships);			
		} else {
			tmpUnits.AddRange(FBattle.self.offense.runShips);
		}
		if(tmpUnits == null) {
			return ret;
		}		
		Vector2 t = pos;
		Vector2 t2;
		foreach (SUnit unit in tmpUnits) {
			t2 = new Vector2(unit.transform.position.x, unit.transform.position.z);
			// && binds tighter than ||, so a negative r admits every unit on that side, dead ones
			// included. Otherwise the unit must be alive and within r.
			if (r < 0f || !unit.isDead && Vector2.Distance(t, t2) <= r) {
				ret.Add(unit);
			}
		}
		tmpUnits.Clear();
		tmpUnits = null;
		return ret;
	}
	
	/// <summary>
	/// Lists units on target's side that attacker may hit, alive and within r of the center,
	/// nearest first. The center is target when targetIsCenter is true, else the attacker. The side
	/// always comes from target.isDefense, so target is read even when the attacker is the center.
	/// </summary>
	public static ArrayList getUnitsInRadius(SUnit attacker, SUnit target, float r, bool targetIsCenter = true) {
		ArrayList ret = new ArrayList();
		if(target == null && targetIsCenter) {
			return ret;
		}
		ArrayList tmpUnits = new ArrayList();
		if(target.isDefense) {
			tmpUnits.AddRange(FBattle.self.defense.buildings);
			tmpUnits.AddRange(FBattle.self.defense.ships);			
		} else {
			tmpUnits.AddRange(FBattle.self.offense.runShips);
		}
		if(tmpUnits == null) {
			return ret;
		}
		Vector2 t = Vector2.zero;
		if(targetIsCenter) {
			t = new Vector2(target.transform.position.x, target.transform.position.z);
		} else {
			t = new Vector2(attacker.transform.position.x, attacker.transform.position.z);
		}
		Vector2 t2;
		foreach (SUnit unit in tmpUnits) {
			if (!isAttackTarget(attacker, unit)) {
				continue;
			}
			t2 = new Vector2(unit.transform.position.x, unit.transform.position.z);
			if (!unit.isDead && Vector2.Distance(t, t2) <= r) {
				ret.Add(unit);
			}
		}
		// Sorting from the same transform used as the distance center makes index 0 the closest
		// admitted unit.
		if(targetIsCenter) {
			ret.Sort(new DistanceComparer2(target.transform));
		} else {
			ret.Sort(new DistanceComparer2(attacker.transform));
		}
		tmpUnits.Clear();
		tmpUnits = null;
		return ret;
	}
	
	/// <summary>
	/// Same filtering as the previous overload, centered on the attacker. The side comes from
	/// isDefense, which defaults to searching the offense runShips.
	/// </summary>
	public static ArrayList getUnitsInRadius(SUnit attacker, float r, bool isDefense = false) {
		ArrayList ret = new ArrayList();
		ArrayList tmpUnits = new ArrayList();
		if(isDefense) {
			tmpUnits.AddRange(FBattle.self.defense.buildings);
			tmpUnits.AddRange(FBattle.self.defense.ships);			
		} else {
			tmpUnits.AddRange(FBattle.self.offense.runShips);
		}
		if(tmpUnits == null) {
			return ret;
		}
		Vector2 t = Vector2.zero;
		Vector2 t2;
		t = new Vector2(attacker.transform.position.x, attacker.transform.position.z);
		
		foreach (SUnit unit in tmpUnits) {
			if (!isAttackTarget(attacker, unit)) {
				continue;
			}
			t2 = new Vector2(unit.transform.position.x, unit.transform.position.z);
			if (!unit.isDead && Vector2.Distance(t, t2) <= r) {
				ret.Add(unit);
			}
		}
		ret.Sort(new DistanceComparer2(attacker.transform));
		tmpUnits.Clear();
		tmpUnits = null;
		return ret;		
	}
	
	/// <summary>
	/// Ships and heroes (cast to SShip) use GroundTargets against buildings and walls. Against
	/// ships or heroes they use AirTargets when the target IsFlying, else GroundTargets. Buildings,
	/// traps and SBuildingArsenal (cast to SBuilding) can only hit ships and heroes, with the same
	/// air/ground choice. Every other pairing, such as a ship against a trap or a building against
	/// a building, returns false.
	/// </summary>
	public static bool isAttackTarget(SUnit attacker, SUnit target) {
		if(attacker.isShip || attacker.isHero) {
			SShip attackShip = (SShip)attacker;
			if(target.isBuilding || target.isWall) {
				return attackShip.attr.GroundTargets;
			} else if(target.isShip || target.isHero) {
				SShip targetShip = (SShip)target;
				return targetShip.attr.IsFlying ? attackShip.attr.AirTargets : attackShip.attr.GroundTargets;
			}
			return false;
		} else if(attacker.isBuilding || attacker.isTrap || attacker is SBuildingArsenal) {
			SBuilding attackBuilding = (SBuilding)attacker;
			if(target.isShip || target.isHero) {
				SShip targetShip = (SShip)target;
				return targetShip.attr.IsFlying ? attackBuilding.attr.AirTargets : attackBuilding.attr.GroundTargets;
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Finds enemies of unit that it may attack within r, sorted nearest-first from unit. An
	/// offense unit searches defense buildings and ships; any other unit searches offense runShips.
	/// A negative r disables the range check.
	/// </summary>
	public static ArrayList getUnitsInScan(SUnit unit, float r, SGrid4Terrain.TerrainType terrType = SGrid4Terrain.TerrainType.none) {
		ArrayList ret = new ArrayList();
		ArrayList wallList = new ArrayList();
		if(unit == null) {
			return ret;
		}
		ArrayList tmpUnits = new ArrayList();
		if(unit.isOffense) {
			tmpUnits.AddRange(FBattle.self.defense.buildings);
			tmpUnits.AddRange(FBattle.self.defense.ships);			
		} else {
			tmpUnits.AddRange(FBattle.self.offense.runShips);
		}
		if(tmpUnits == null) {
			return ret;
		}
		// The terrain filter keeps units whose grid cell in terrainMap holds terrType, with a
		// missing entry read as terrain 0. ret serves as scratch: matches go into ret, are copied
		// back into tmpUnits, and ret is emptied before the range pass.
		if(terrType != SGrid4Terrain.TerrainType.none) {
			int cellIndex = 0;
			System.Object terrObj = null;
			SGrid4Terrain.TerrainType terrain = SGrid4Terrain.TerrainType.none;
			foreach (SUnit tmpUnit in tmpUnits) {
				cellIndex = SGrid4Terrain.self.grid.grid.GetCellIndex(tmpUnit.transform.position);
				terrObj = SGrid4Terrain.self.terrainMap[cellIndex];
				terrain = (SGrid4Terrain.TerrainType)(terrObj != null ? (int)terrObj : 0);
				if(terrain == terrType) {
					ret.Add(tmpUnit);
				}
			}
			tmpUnits.Clear();
			tmpUnits.AddRange(ret);
			ret.Clear();
		}
		
		Vector2 t = new Vector2(unit.transform.position.x, unit.transform.position.z);
		Vector2 t2;
		bool b = false;
		if(unit.isOffense) {
			foreach (SUnit tmpUnit in tmpUnits) {
				if (!isAttackTarget(unit, tmpUnit)) {
					continue;
				}
				// An offense attacker is cast to SShip here. Buildings whose type equals its
				// PreferedTargetType go to wallList instead of ret. Walls are not tested against
				// the preference and are always skipped.
				if(tmpUnit.isBuilding && ((SShip)unit).attr.PreferedTargetType == tmpUnit.type) {
					// b records that a preferred-type building exists on that side even when none
					// is in range, because it is set before the range test.
					b = true;
					t2 = new Vector2(tmpUnit.transform.position.x, tmpUnit.transform.position.z);
					if (r < 0f || !tmpUnit.isDead && Vector2.Distance(t, t2) <= r) {
						wallList.Add(tmpUnit);
					}
					continue;
				} else if(tmpUnit.isWall) {
					continue;
				}
				t2 = new Vector2(tmpUnit.transform.position.x, tmpUnit.transform.position.z);
				if (r < 0f || !tmpUnit.isDead && Vector2.Distance(t, t2) <= r) {
					ret.Add(tmpUnit);
				}
			}
		} else {
			// Defense attackers have no preference. Dead units are dropped before the range test,
			// so even a negative r never returns them here.
			foreach (SUnit tmpUnit in tmpUnits) {
				if (!isAttackTarget(unit, tmpUnit)) {
					continue;
				}
				if(tmpUnit.isDead) {
					continue;
				}
				t2 = new Vector2(tmpUnit.transform.position.x, tmpUnit.transform.position.z);
				if (r < 0f || !tmpUnit.isDead && Vector2.Distance(t, t2) <= r) {
					ret.Add(tmpUnit);
				}
			}
		}
		// If a preferred target is in range, the result holds only preferred targets. Example: r
		// 10, one preferred building 8 away and an ordinary enemy 3 away; only the building is
		// returned.
		if(b && wallList.Count > 0) {
			ret.Clear();
			ret = wallList;
		}
		ret.Sort(new DistanceComparer2(unit.transform));
		tmpUnits.Clear();
		tmpUnits = null;
		return ret;
	}
	
	/// <summary>
	/// Returns one closest enemy by linear scan, with the same side and terrain selection as
	/// getUnitsInScan but no range limit. For an offense ship, the nearest alive building or wall
	/// of its PreferedTargetType wins over every other target, however far. Otherwise the result is
	/// the nearest alive attackable non-wall unit, or null when there is none.
	/// </summary>
	public static SUnit getNearestUnit(SUnit unit, SGrid4Terrain.TerrainType terrType) {
		if(unit == null) {
			return null;
		}
		ArrayList tmpUnits = new ArrayList();
		if(unit.isOffense) {
			tmpUnits.AddRange(FBattle.self.defense.ships);			
			tmpUnits.AddRange(FBattle.self.defense.buildings);			
		} else {
			tmpUnits.AddRange(FBattle.self.offense.runShips);
		}
		if(tmpUnits == null) {
			return null;
		}
		ArrayList tmpList = new ArrayList();
		if(terrType != SGrid4Terrain.TerrainType.none) {
			int cellIndex = 0;
			System.Object terrObj = null;
			SGrid4Terrain.TerrainType terrain = SGrid4Terrain.TerrainType.none;
			foreach (SUnit tmpUnit in tmpUnits) {
				cellIndex = SGrid4Terrain.self.grid.grid.GetCellIndex(tmpUnit.transform.position);
				terrObj = SGrid4Terrain.self.terrainMap[cellIndex];
				terrain = (SGrid4Terrain.TerrainType)(terrObj != null ? (int)terrObj : 0);
				if(terrain == terrType) {
					tmpList.Add(tmpUnit);
				}
			}
			tmpUnits.Clear();
			tmpUnits.AddRange(tmpList);
			tmpList.Clear();
		}
		Vector2 t = new Vector2(unit.transform.position.x, unit.transform.position.z);
		Vector2 t2;
		SUnit targetNear = null;
		SUnit wallNear = null;
		float distance = 0f;
		float wallDis = 0f;
		float tmpDis = 0f;
		if(unit.isOffense) {
			foreach (SUnit tmpUnit in tmpUnits) {
				if (!isAttackTarget(unit, tmpUnit)) {
					continue;
				}
				if((tmpUnit.isBuilding || tmpUnit.isWall) 
					&& ((SShip)unit).attr.PreferedTargetType == tmpUnit.type) {
					if(!tmpUnit.isDead) {
						t2 = new Vector2(tmpUnit.transform.position.x, tmpUnit.transform.position.z);
						tmpDis = Vector2.Distance(t, t2);
						// wallDis starts at 0, and any stored value at or below 0.001 counts as no
						// candidate yet, so the first preferred target is always taken.
						if(wallDis <= 0.001f || tmpDis < wallDis) {
							wallDis = tmpDis;
							wallNear = tmpUnit;
						}
					}
					continue;
				} else if(tmpUnit.isWall) {
					continue;
				}
				if(tmpUnit.isDead) {
					continue;
				}
				t2 = new Vector2(tmpUnit.transform.position.x, tmpUnit.transform.position.z);
				tmpDis = Vector2.Distance(t, t2);
				// The same empty-marker rule applies to distance for ordinary targets.
				if(distance <= 0.001f || tmpDis < distance) {
					distance = tmpDis;
					targetNear = tmpUnit;
				}
			}
		} else {
			foreach (SUnit tmpUnit in tmpUnits) {
				if (!isAttackTarget(unit, tmpUnit)) {
					continue;
				}
				if(tmpUnit.isDead) {
					continue;
				}
				t2 = new Vector2(tmpUnit.transform.position.x, tmpUnit.transform.position.z);
				tmpDis = Vector2.Distance(t, t2);
				if(distance <= 0.001f || tmpDis < distance) {
					distance = tmpDis;
					targetNear = tmpUnit;
				}
			}
		}
		tmpUnits.Clear();
		tmpUnits = null;
		// A preferred target found anywhere overrides the nearest ordinary one.
		return wallNear == null ? targetNear : wallNear;
	}
	
	/// <summary>
	/// Picks the alive wall among the defense buildings that minimizes twice its distance from pos
	/// plus its distance to target, so closeness to pos weighs double. Example: wall A 2 from pos
	/// and 10 from target scores 14, wall B 5 from pos and 3 from target scores 13, so B wins.
	/// Returns null when no alive wall exists.
	/// </summary>
	public static SUnit getNearestWall(Vector3 pos, GameObject target) {
		if(target == null) {
			return null;
		}
		ArrayList tmpUnits = new ArrayList();
		tmpUnits.AddRange(FBattle.self.defense.buildings);
		if(tmpUnits == null) {
			return null;
		}
		Vector2 t = new Vector2(pos.x, pos.z);
		Vector2 t2;
		Vector2 t3 = new Vector2(target.transform.position.x, target.transform.position.z);
		SUnit bestWall = null;
		float wallDis = 0f;
		int i = 0;
		float tmpDis = 0f;
		foreach (SUnit tmpUnit in tmpUnits) {
			if(!tmpUnit.isWall || tmpUnit.isDead) {
				continue;
			}
			t2 = new Vector2(tmpUnit.transform.position.x, tmpUnit.transform.position.z);
			tmpDis = Vector2.Distance(t, t2) * 2f + Vector2.Distance(t2, t3);
			// i counts walls scored, so the first one sets the baseline whatever its score.
			if(i == 0 || tmpDis < wallDis) {
				wallDis = tmpDis;
				bestWall = tmpUnit;
			}
			++i;
		}
		tmpUnits.Clear();
		tmpUnits = null;
		return bestWall;
	}
	
	/// <summary>
	/// Keeps the three children of pointRoot closest to unit on the x/z plane. It returns the first
	/// point's position plus the vector to the second point (when the ship's randomX is positive)
	/// or to the third. That sum equals the second or third point's position, shifted by (randomX,
	/// 0, randomY). The children needed for that branch must exist.
	/// </summary>
	public static Vector3 getNearstPoint(SUnit unit, Transform pointRoot) {
		if(pointRoot == null) {
			return Vector3.zero;
		}
		float distanceFirst = 0f;
		float distanceSecond = 0f;
		float distanceThird = 0f;
		float distanceNow = 0f;
		Transform pointFirst = null;
		Transform pointSecond = null;
		Transform pointThird = null;
		Vector2 unitPos = new Vector2(unit.transform.position.x, unit.transform.position.z);
		{
			Vector2 tmpPos2;
			Transform tmpPoint;
			for(int i = 0; i < pointRoot.childCount; ++i) {
				tmpPoint = pointRoot.GetChild(i);
				tmpPos2 = new Vector2(tmpPoint.position.x, tmpPoint.position.z);
				distanceNow = Vector2.Distance(unitPos, tmpPos2);
				// A slot below 0.01 counts as empty, and a new closest point shifts first to
				// second and second to third. Example: distances 5, 2, 7 end with first 2, second
				// 5, third 7.
				if(distanceFirst < 0.01f || distanceNow < distanceFirst) {
					distanceThird = distanceSecond;
					pointThird = pointSecond;
					distanceSecond = distanceFirst;
					pointSecond = pointFirst;
					distanceFirst = distanceNow;
					pointFirst = tmpPoint;
				} else if(distanceSecond < 0.01f || distanceNow < distanceSecond) {
					distanceThird = distanceSecond;
					pointThird = pointSecond;
					distanceSecond = distanceNow;
					pointSecond = tmpPoint;
				} else if(distanceThird < 0.01f || distanceNow < distanceThird) {
					distanceThird = distanceNow;
					pointThird = tmpPoint;
				}
			}	
		}		
		Vector3 direction = Vector3.zero;
		if(((SShip)unit).randomX > 0) {
			direction = pointSecond.transform.position - pointFirst.transform.position;
		} else {
			direction = pointThird.transform.position - pointFirst.transform.position;
		}
		Vector3 randomOffset = new Vector3(((SShip)unit).randomX, 0, ((SShip)unit).randomY);
		return pointFirst.transform.position + direction + randomOffset;
	}
	
	/// <summary>
	/// Returns the closest unit on unit's own side within 50 that is missing hit points, skipping
	/// unit itself. Ships and heroes compare currHP with Hitpoints(), and buildings with
	/// attr.Hitpoints. Other kinds are ignored, and the result is null when none is damaged.
	/// </summary>
	public static SUnit getNearestRepairUnit(SUnit unit) {
		SUnit tmpUnit = null;
		SUnit ret = null;
		Vector2 unitPos = new Vector2(unit.transform.position.x, unit.transform.position.z);
		ArrayList tmpUnits = getUnitsInRadius(unitPos, 50f, unit.isDefense);
		// The radius query does not sort, so sorting here makes the first damaged entry the
		// nearest one.
		tmpUnits.Sort(new DistanceComparer2(unit.transform));
		if(tmpUnits.Count > 0) {
			int count = tmpUnits.Count;
			int h = 0;
			for (int i = 0; i < count; i++) {
				tmpUnit = (SUnit)tmpUnits[i];
				if(tmpUnit == unit) {
					continue;
				}
				if(tmpUnit.isShip || tmpUnit.isHero) {
					h = ((SShip)tmpUnit).Hitpoints() - tmpUnit.currHP;
				} else if(tmpUnit.isBuilding || tmpUnit.isDefenseBuilding) {
					h = ((SBuilding)tmpUnit).attr.Hitpoints - tmpUnit.currHP;
				} else {
					continue;
				}
				if(h > 0) {
					ret = tmpUnit;
					break;
				}
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Scans offense runShips for the alive unit, other than unit, that unit may attack and that
	/// has the largest attr.Hitpoints minus currHP, that is, the most missing hit points.
	/// </summary>
	public static SUnit getBadestHealthChar(SUnit unit) {
		ArrayList tmpUnits = new ArrayList();
		tmpUnits.AddRange(FBattle.self.offense.runShips);
		if(tmpUnits == null) {
			return null;
		}
		SUnit bestWall = null;
		float wallDis = 0f;
		int i = 0;
		float tmpDis = 0f;
		foreach (SUnit tmpUnit in tmpUnits) {
			if(!isAttackTarget(unit, tmpUnit) || tmpUnit == unit) {
				continue;
			}			
			if(!tmpUnit.isDead) {
				tmpDis = ((SShip)tmpUnit).attr.Hitpoints - tmpUnit.currHP;
				// i counts attackable units including dead ones, so only an alive unit at count 0
				// is taken unconditionally. After that a unit must have strictly more missing HP,
				// and ties keep the earlier unit.
				if(i == 0 || tmpDis > wallDis) {
					wallDis = tmpDis;
					bestWall = tmpUnit;
				}
			}
			++i;
		}
		tmpUnits.Clear();
		tmpUnits = null;
		return bestWall;
	}
	
	/// <summary>
	/// Checks every pair of an attackable non-wall enemy and a landing point on SIsland.self, and
	/// keeps the pair with the smallest x/z distance. It returns that unit and gives back the point
	/// through landPoint. An offense unit only considers defense buildings. Both results stay null
	/// when no pair exists.
	/// </summary>
	public static SUnit getNearestUnitWithLandPoint(SUnit unit, out Transform landPoint) {
		landPoint = null;
		ArrayList tmpUnits = new ArrayList();
		if(unit.isOffense) {
			tmpUnits.AddRange(FBattle.self.defense.buildings);
		} else {
			tmpUnits.AddRange(FBattle.self.offense.runShips);
		}
		if(tmpUnits == null) {
			return null;
		}
		SUnit ret = null;
		SUnit tmpUnit = null;
		Vector2 unitPos = Vector2.zero;
		Vector2 pointPos = Vector2.zero;
		Transform tmpPoint = null;
		// -1 in minRange marks that no pair has been measured yet.
		float tmpRange = -1;
		float minRange = -1;
		for(int i = 0; i < tmpUnits.Count; i++) {
			tmpUnit = tmpUnits[i] as SUnit;
			if(!isAttackTarget(unit, tmpUnit) || tmpUnit == unit) {
				continue;;
			}
			if(tmpUnit.isWall) {
				continue;
			}
			unitPos = new Vector2(tmpUnit.transform.position.x, tmpUnit.transform.position.z);
			for(int j = 0; j < SIsland.self.landingPoints.Count; ++j) {
				tmpPoint = SIsland.self.landingPoints[j] as Transform;
				pointPos = new Vector2(tmpPoint.position.x, tmpPoint.position.z);
				tmpRange = Vector2.Distance(unitPos, pointPos);
				if(tmpRange < minRange || minRange < 0) {
					minRange = tmpRange;
					landPoint = tmpPoint;
					ret = tmpUnit;
				}
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Outside playback the requested level is replaced by DBUtl.shipTechLev for gid and side. The
	/// level is then capped at the configured maximum and the ship is borrowed from the pool. The
	/// object is parented to FBattle.self with unit scale and zero rotation, placed at position,
	/// activated, and initialized from a new DBIslandUnit as a hero or a plain ship.
	/// </summary>
	public static SShip deployCharacter(int gid, int lev, int bid, Vector3 position, bool offense) {
		if(GlVar.gameMode != GameMode.playback) {
			lev = DBUtl.shipTechLev(gid, offense);
		}
		int maxLev = DBCFWarUnit.getMaxLev(gid);
		// Example: level 12 with a maximum of 10 becomes 10. A level of 0 borrows a level 1 ship,
		// but dbUnit.lev still records 0.
		lev = lev > maxLev ? maxLev : lev;
		SShip ship = WarUnitPool.borrowShip(gid, lev <= 0 ? 1 : lev);
		ship.gameObject.transform.parent = FBattle.self.transform;
		ship.gameObject.transform.localScale = Vector3.one;
		ship.gameObject.transform.localEulerAngles = Vector3.zero;
		DBIslandUnit dbUnit = new DBIslandUnit();
		dbUnit.type = 1000; //船只
		dbUnit.bid = bid;
		dbUnit.gid = gid;
		dbUnit.lev = lev;
		dbUnit.isLock = false;
		dbUnit.num = 1;	
		// Flying comes from the level 1 config. A flying unit's body sits at local y 6, and the
		// body stays at zero when there is no config.
		DBWarUnit dbWarUnit =  DBCFWarUnit.getbyGIDAndLev(gid, 1);
		Vector3 bodyOffset = Vector3.zero;
		if(dbWarUnit != null) {
			if(dbWarUnit.IsFlying) {
				bodyOffset.y = 6f;
			} else {
				bodyOffset.y = 0f;
			}
		}
		ship.gameObject.transform.position = position;
		ship.mbody.localPosition = bodyOffset;
		ship.gameObject.SetActive(true);		
		// Config Type 1002 is initialized through SHero. Its DBHero comes from replay data in
		// playback mode and from GlVar.islandInfor.heros otherwise, and a new empty DBHero is used
		// when none is found.
		if(dbWarUnit != null && dbWarUnit.Type == 1002) {
			DBHero hero = null;
			if(GlVar.gameMode == GameMode.playback) {
				hero = FBattle.self.getOffHero4Replay(dbWarUnit.GID);
				hero = (hero == null ? new DBHero() : hero);
			} else {
				hero = (DBHero)GlVar.islandInfor.heros[dbWarUnit.GID];
				hero = (hero == null ? new DBHero() : hero);
			}
			((SHero)ship).init(hero, dbUnit, offense, false);
		} else {
			ship.init(dbUnit, offense, false);
		}
		return ship;
	}
	
	/// <summary>
	/// After a unit enters the battle, every defense ship, building and trap calls doSearchTarget.
	/// In arena mode every offense runShip does too.
	/// </summary>
	public static void someOneJoin(SShip unit) {
		foreach (SUnit u in FBattle.self.defense.ships) {
			u.doSearchTarget();
		}
		foreach (SUnit u in FBattle.self.defense.buildings) {
			u.doSearchTarget();
		}
		foreach (SUnit u in FBattle.self.defense.traps) {
			u.doSearchTarget();
		}
		if(GlVar.gameMode == GameMode.arena) {
			foreach (SUnit u in FBattle.self.offense.runShips) {
				u.doSearchTarget();
			}
		}
	}
	
	/// <summary>
	/// When a defense unit dies, offense ships whose inScan includes it search again. When an
	/// offense unit dies, defense ships with it in scan search again, and every defense building
	/// marked isDefenseBuilding searches regardless of range. Exceptions are logged with
	/// Debug.LogError instead of propagating to the caller.
	/// </summary>
	public static void someOneDead(SUnit unit) {
		if(unit == null) {
			return;
		}
		try {
			SShip loopUnit = null;
			SUnitScene loopBuilding = null;
			if(unit.isDefense) {
				for(int i = 0; i < FBattle.self.offense.runShips.Count; ++i) {
					loopUnit = (SShip)FBattle.self.offense.runShips[i];
					if(loopUnit.inScan(unit)) {
						loopUnit.doSearchTarget();
					}
				}
			} else {
				for(int i = 0; i < FBattle.self.defense.ships.Count; ++i) {
					loopUnit = (SShip)FBattle.self.defense.ships[i];
					if(loopUnit.inScan(unit)) {
						loopUnit.doSearchTarget();
					}
				}
				for(int i = 0; i < FBattle.self.defense.buildings.Count; ++i) {
					loopBuilding = (SUnitScene)FBattle.self.defense.buildings[i];
					if(loopBuilding.isDefenseBuilding) {
						loopBuilding.doSearchTarget();
					}
				}
			}
		} catch (System.Exception e) {
			Debug.LogError(e);
		}
	}
}

/// <summary>
/// Orders SUnits or Transforms by x/z distance from the go transform, with the closer one comparing
/// as smaller, so Sort yields nearest-first. Pairs of other or mixed types compare equal.
/// </summary>
public class DistanceComparer2 : IComparer {
	private Transform go;
	public DistanceComparer2(Transform go) {
		this.go = go;
	}
	
	public int Compare(object o1, object o2) {
		Transform p1 = null;
		Transform p2 = null;
		if (o1 is SUnit && o2 is SUnit) {
			p1 = ((SUnit)o1).transform;
			p2 = ((SUnit)o2).transform;
		} else if (o1 is Transform && o2 is Transform) {
			p1 = (Transform)o1;
			p2 = (Transform)o2;
		} else {
			return 0;
		}
		
		float you = 0f;
		float me = 0f;
		
		you = Vector2.Distance(new Vector2(this.go.position.x, this.go.position.z), new Vector2(p1.position.x, p1.position.z));
		me = Vector2.Distance(new Vector2(this.go.position.x, this.go.position.z), new Vector2(p2.position.x, p2.position.z));
		
		// Distances within 0.001 tie. Example: o1 is 3 away and o2 is 5 away, so me - you is 2 and
		// the result is -1, placing o1 first.
		return Mathf.Abs(me - you) < 0.001f ? 0 : me - you > 0f ? -1 : 1;
	}
}
