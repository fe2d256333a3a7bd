// Stands in for NGUI 2.x's tweens: UITweener and TweenPosition, TweenScale, TweenRotation, TweenColor,
// TweenAlpha. An enabled tween runs on the engine's clock from its start (from) to its end (to), or
// back, and then calls its finish callbacks.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	/// <summary>
	/// Once stops at the end; Loop starts over from the start; PingPong turns back at each end.
	/// </summary>
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;

	/// <summary>
	/// Seconds from start to end.
	/// </summary>
	public float duration = 1f;

	/// <summary>
	/// Where the tween comes in NAbsPanel's effect order (the project's copy of NGUI had it).
	/// </summary>
	public int exeOrder;

	/// <summary>
	/// When a Once tween ends, onFinished is called and then callWhenFinished is sent to
	/// eventReceiver with the tween.
	/// </summary>
	public OnFinished onFinished;
	public GameObject eventReceiver;
	public string callWhenFinished;

	// How far along the tween is (0 start, 1 end) and which way it runs (1 forward, -1 back).
	float mFactor;
	float mDirection = 1f;

	/// <summary>
	/// Runs towards the end, or back towards the start, from where the tween is.
	/// </summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Goes to the start of the way it runs: the start when playing forward, the end when playing
	/// back.
	/// </summary>
	public void Reset()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		sample();
	}

	void Update()
	{
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
		bool finished = false;
		if (style == Style.Loop)
		{
			mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f || mFactor < 0f)
			{
				mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
				mDirection = -mDirection;
			}
		}
		else if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			finished = true;
		}
		sample();
		if (finished)
		{
			enabled = false;
			if (onFinished != null)
			{
				onFinished(this);
			}
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void sample()
	{
		float f = Mathf.Clamp01(mFactor);
		switch (method)
		{
			case Method.EaseInOut:
				f = f * f * (3f - 2f * f);
				break;
			case Method.BounceIn:
				f = 1f - bounce(1f - f);
				break;
			case Method.BounceOut:
				f = bounce(f);
				break;
		}
		OnUpdate(f);
	}

	// Falls from 0 to 1 and bounces three times, smaller each time, before it rests at 1.
	static float bounce(float f)
	{
		if (f < 1f / 2.75f)
		{
			return 7.5625f * f * f;
		}
		if (f < 2f / 2.75f)
		{
			f -= 1.5f / 2.75f;
			return 7.5625f * f * f + 0.75f;
		}
		if (f < 2.5f / 2.75f)
		{
			f -= 2.25f / 2.75f;
			return 7.5625f * f * f + 0.9375f;
		}
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}

	/// <summary>
	/// Puts the target at the point f between start (0) and end (1).
	/// </summary>
	protected abstract void OnUpdate(float f);
}

/// <summary>
/// Moves the object's local position.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localPosition = from * (1f - f) + to * f;
	}
}

/// <summary>
/// Scales the object.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f)
	{
		transform.localScale = from * (1f - f) + to * f;
	}
}

/// <summary>
/// Turns the object through its local Euler angles, so a turn of more than 180 degrees goes the
/// long way round as written.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localEulerAngles = from * (1f - f) + to * f;
	}
}

/// <summary>
/// Colours the object's widget.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.color = from * (1f - f) + to * f;
		}
	}
}

/// <summary>
/// Fades the object's widget.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			Color c = w.color;
			c.a = from * (1f - f) + to * f;
			w.color = c;
		}
	}
}
