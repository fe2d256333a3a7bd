using UnityEngine;

/// <summary>
/// A HUD anchor that stays over a unit on screen (the unit's confirm buttons sit under it). Taken
/// from a shared pool and put under the HUD root; hide hands it back.
/// </summary>
public class SBHUDText : MonoBehaviour
{
	public UIFollowTarget followTarget;

	public static SBHUDTextPool hudTextPool = new SBHUDTextPool();

	/// <summary>
	/// Follows parent through the game camera, offset by offset in world space.
	/// </summary>
	public static SBHUDText instance(Transform parent, Vector3 offset)
	{
		SBHUDText ht = hudTextPool.borrowObject();
		ht.transform.parent = HUDRoot.go.transform;
		ht.transform.localEulerAngles = Vector3.zero;
		ht.transform.localScale = Vector3.one;
		ht.followTarget.setTarget(parent, offset);
		ht.followTarget.setCamera(Cfg.self.s_MainCamera.camera, Cfg.self.u_uiCamera);
		NGUITools.SetActive(ht.gameObject, true);
		ht.followTarget.Update();
		return ht;
	}

	/// <summary>
	/// Back to the pool, so callers drop their reference afterwards.
	/// </summary>
	public void hide()
	{
		hudTextPool.returnObject(this);
		NGUITools.SetActive(gameObject, false);
	}
}
