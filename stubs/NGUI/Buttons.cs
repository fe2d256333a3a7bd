// Stands in for NGUI 2.x's event and button scripts: UIEventListener, UIButtonMessage, UIButtonSound,
// UIButtonTween and ActiveAnimation. Events reach objects as NGUI sends them: by SendMessage
// ("OnClick", "OnPress", "OnDrag" ...).
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// The base of the game's clickable objects, which take OnClick, OnPress and OnDrag themselves.
/// </summary>
public class UIEventListener : MonoBehaviour
{
}

public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// Gets the message; the button itself when none is set.
	/// </summary>
	public GameObject target;
	public string functionName;

	/// <summary>
	/// Sends functionName to the target with the button as its argument (public in the project's
	/// copy: MyButtonMessage calls it).
	/// </summary>
	public void OnClick()
	{
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// The sound a button makes. The host has no audio, so the stand-in only keeps it.
/// </summary>
public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
	public float pitch = 1f;
}

public class UIButtonTween : MonoBehaviour
{
	/// <summary>
	/// Holds the tweens a click plays; the button itself when none is set.
	/// </summary>
	public GameObject tweenTarget;
	public Direction playDirection = Direction.Forward;

	/// <summary>
	/// EnableThenPlay shows a hidden target before playing; otherwise a hidden target stays still.
	/// </summary>
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;

	/// <summary>
	/// Hides the target once its tweens have finished forward (DisableAfterForward) or back
	/// (DisableAfterReverse).
	/// </summary>
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

	// The tweens the last click set going, until they have all finished.
	UITweener[] mTweens;

	/// <summary>
	/// Plays the target's tweens in playDirection; Toggle turns each round (public in the project's
	/// copy: NCellMail calls it).
	/// </summary>
	public void OnClick()
	{
		GameObject go = target();
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay)
			{
				return;
			}
			NGUITools.SetActive(go, true);
		}
		mTweens = go.GetComponents<UITweener>();
		foreach (UITweener tw in mTweens)
		{
			if (playDirection == Direction.Toggle)
			{
				tw.Toggle();
			}
			else
			{
				tw.Play(playDirection == Direction.Forward);
			}
		}
	}

	void Update()
	{
		if (mTweens == null || mTweens.Length == 0)
		{
			return;
		}
		foreach (UITweener tw in mTweens)
		{
			if (tw != null && tw.enabled)
			{
				return;
			}
		}
		if (disableWhenFinished != DisableCondition.DoNotDisable && (int)mTweens[0].direction == (int)disableWhenFinished)
		{
			NGUITools.SetActive(target(), false);
		}
		mTweens = null;
	}

	GameObject target()
	{
		return tweenTarget != null ? tweenTarget : gameObject;
	}
}

/// <summary>
/// An animation played on an object. The game's scripts only name the type (as a finish callback's
/// parameter) and nothing plays it.
/// </summary>
public class ActiveAnimation : MonoBehaviour
{
}
