// Stands in for NGUI 2.x's event and button scripts: UIEventListener, UIButtonMessage, UIButtonSound,
// UIButtonTween and ActiveAnimation. Events reach objects as NGUI sends them: by SendMessage
// ("OnClick", "OnPress", "OnDrag" ...).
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
	/// Plays the button's tweens forward (public in the project's copy: NCellMail calls it).
	/// </summary>
	public void OnClick()
	{
		foreach (UITweener tw in GetComponents<UITweener>())
		{
			tw.Play(true);
		}
	}
}

/// <summary>
/// An animation played on an object. The game's scripts only name the type (as a finish callback's
/// parameter) and nothing plays it.
/// </summary>
public class ActiveAnimation : MonoBehaviour
{
}
