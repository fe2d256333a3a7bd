using UnityEngine;

/// <summary>
/// The UI zoom on the current screen. The UI is laid out for a 960x640 screen and fills the
/// screen height; on a screen narrower than that shape it is zoomed out to keep its full width,
/// e.g. 0.889 on a 4:3 screen, so full-screen backgrounds and viewports scale by 1/zoomValue.
/// </summary>
public static class NZoomedUI
{
	private const float designWidth = 960f;
	private const float designHeight = 640f;

	public static float zoomValue
	{
		get
		{
			float aspect = (float)Screen.width / Screen.height;
			return Mathf.Min(1f, aspect / (designWidth / designHeight));
		}
	}
}
