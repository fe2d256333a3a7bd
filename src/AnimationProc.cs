using UnityEngine;

/// <summary>
/// Times an effect (muzzle flash, blast, collect sparkle): each time its object is shown, the
/// effect plays for duration seconds, then onFinish is called with this; with no onFinish the
/// object hides itself, ready to be shown again.
/// </summary>
public class AnimationProc : MonoBehaviour
{
	/// <summary>
	/// Called when an effect has finished, with the effect.
	/// </summary>
	public delegate void FinishCallback(object obj);

	/// <summary>
	/// Seconds the effect plays.
	/// </summary>
	public float duration = 1f;
	/// <summary>
	/// Kept for whoever waits on the effect, e.g. the key its finish callback counts down.
	/// </summary>
	public object callbackPara;
	public DelegateWithParam onFinish;

	void OnEnable()
	{
		Invoke("finishPlay", duration);
	}

	void OnDisable()
	{
		CancelInvoke("finishPlay");
	}

	void finishPlay()
	{
		if (onFinish != null)
		{
			onFinish(this);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
