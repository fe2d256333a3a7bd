/*
 * Defines decoration buildings: upgrades and downleveling are turned off, and the rest defers to
 * SBuilding. SDecorationFlag chooses a flag material from the GID, applies it to every skinned
 * mesh under the body, and keeps changing the animator speed at random times.
 */
using UnityEngine;

public class SDecoration : SBuilding {
	public override bool candownlevel ()
	{
		return false;
	}

	
	
	public override bool canUpgrade ()
	{
		return false ;
	}
	
	public override void canUpgradeState ()
	{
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
	public override void init (int type, int gid, int lev, bool isOffense)
	{
		base.init (type, gid, lev, isOffense);
	}
}
public class SDecorationFlag : SDecoration
{
	public Material[] flagsTexture;
	
	public override void init (int type, int gid, int lev, bool isOffense)
	{
		base.init (type, gid , lev, isOffense);
		Material mat = null;
			// GIDs 9001 to 9005 map to flagsTexture entries 0 to 4; any other GID leaves mat null.
			switch (gid)
			{
				case 9001:
					mat = flagsTexture[0];
					
					break;
				case 9002:
					mat = flagsTexture[1];
					
					break;
				case 9003:
					mat = flagsTexture[2];
					
					break;
				case 9004:
					mat = flagsTexture[3];
					
					break;
				case 9005:				
					mat = flagsTexture[4];
					
					break;	
				
			}
		
		materials = mat;
		setBodyMat2(mbody,mat);
		
		setIdel();
	}
	
	
	/// <summary>
	/// Walks the whole transform subtree and assigns the material to each SkinnedMeshRenderer it
	/// finds.
	/// </summary>
	void setBodyMat2(Transform tr,Material mat)
    {
        if (tr == null)
        {
            return;
        }
        SkinnedMeshRenderer mesh = tr.GetComponent<SkinnedMeshRenderer>();
        if (mesh != null)
        {
            mesh.material = mat;
            
            
        }
        for (int i = 0; i < tr.childCount; i++)
        {
            setBodyMat2(tr.GetChild(i), mat);

        }
        
    }
	public Animator anim;
	public void setIdel()
	{
		// The speed and the next change time come from one number: for example, 10 gives speed
		// 1.0, and the next change comes 10 seconds later.
		int rTime = NumEx.NextInt(8,12);
		float rf = rTime/10.0f;
		anim.speed =1 * rf;
		Invoke("setIdel",rTime);
	}
}
