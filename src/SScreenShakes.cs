using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the main camera briefly for blasts, a dragon landing and a building destroyed. A shake
/// asked for while one runs makes that one last longer rather than starting a second.
/// </summary>
public static class SScreenShakes
{
	private const float duration = 0.4f;
	// How far, in world units, the camera is thrown each frame.
	private const float amplitude = 0.3f;
	private static float endTime;
	private static bool isShaking = false;
	private static DelegateWithParam onFinishAll;

	/// <summary>
	/// onFinish is called with null once the camera is back in place.
	/// </summary>
	public static void play(DelegateWithParam onFinish = null)
	{
		endTime = Time.time + duration;
		onFinishAll += onFinish;
		if (!isShaking)
		{
			isShaking = true;
			var cam = Cfg.self.s_MainCamera;
			cam.StartCoroutine(shake(cam.transform));
		}
	}

	static IEnumerator shake(Transform tr)
	{
		Vector3 origin = tr.localPosition;
		while (Time.time < endTime)
		{
			tr.localPosition = origin + new Vector3(Random.Range(-amplitude, amplitude), Random.Range(-amplitude, amplitude), 0f);
			yield return null;
		}
		tr.localPosition = origin;
		isShaking = false;
		DelegateWithParam onFinish = onFinishAll;
		onFinishAll = null;
		if (onFinish != null)
		{
			onFinish(null);
		}
	}
}
