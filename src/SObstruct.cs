/*
 * Models obstacles that cannot be upgraded. Removal goes through the upgrade flow by calling
 * doStartUpgrade, and dragging only works during NPC editing. Trees also get a random turn around
 * the vertical axis when they are set up.
 */
using UnityEngine;


/// <summary>
/// 障碍物:树木
/// </summary>
public class SObstruct : SBuilding{

	public override void doFinishUpgrade ()
	{
	}	
	public void OnDrag (Vector2 delta)
	{
		if(GlVar.isEditNPC){
			base.OnDrag (delta);	
		}		
	}
	public void startRemove()
	{
		doStartUpgrade();
	}

	public override bool canUpgrade ()
	{
		return false ;
	}
	
}

/// <summary>
/// 障碍物：树木
/// </summary>
public class SObstructTree : SObstruct{
	public override void init (int type, int gid, int lev, bool isOffense)
	{
		base.init (type, gid , lev,isOffense);
		// Gives each tree a random yaw between -180 and 180 degrees.
		int angle = NumEx.NextInt(-180,180);
		mbody.transform.localEulerAngles = new Vector3(0,angle,0);
	}
}
