using UnityEngine;

/// <summary>
/// Plays the same attack motion on three roles and reports back when it ends.
/// </summary>
public class STrapMonsterAttack : MonoBehaviour {
	public SRoleAction role1;
	public SRoleAction role2;
	public SRoleAction role3;
	DelegateWithParam finishCallback;

	public void attack(DelegateWithParam finishCallback)
	{
		// Each role is set to idle before attack, so every call switches the action again.
		role1.setAction(SRoleAction.Action.idel);
		role2.setAction(SRoleAction.Action.idel);
		role3.setAction(SRoleAction.Action.idel);
		this.finishCallback = finishCallback;
		role1.setAction(SRoleAction.Action.attack);
		role2.setAction(SRoleAction.Action.attack);
		// Only role3's completion fires the callback, which receives this component.
		role3.setAction(SRoleAction.Action.attack,onCompleteMotion);
	}

	void onCompleteMotion(object obj)
	{
		if(finishCallback != null)
		{
			finishCallback(this);
		}
	}
}
