/*
 * Subclass of SBuilding in which every override calls only the base implementation, so it behaves
 * exactly like SBuilding while each virtual hook has a place to be specialized.
 */
using UnityEngine;

public class SBuildingAlliance : SBuilding 
{
	public override bool candownlevel ()
	{
		return base.candownlevel ();
	}
	
	public override bool canUpgrade ()
	{
		return base.canUpgrade ();
	}
	
	public override void canUpgradeState ()
	{
		base.canUpgradeState ();
	}
	
	public override void combineBody ()
	{
		base.combineBody ();
	}
	
	public override void doFinishUpgrade ()
	{
		base.doFinishUpgrade ();
	}
	
	public override void IamDead ()
	{
		base.IamDead ();
	}
	
	public override void onFinishRepair ()
	{
		base.onFinishRepair ();
	}
	
	public override void refreshEffect ()
	{
		base.refreshEffect ();
	}
}
