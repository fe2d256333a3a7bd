using UnityEngine;

/// <summary>
/// The four arrows around the selected building that show it can be moved. They follow the
/// building, bounce outward, take its colour state (toon when the spot is free, outline when it is
/// not) and pass touches on them to the building, so dragging an arrow drags the building.
/// arrows[i] points at i * 90 degrees round the y axis: 0 +z, 1 +x, 2 -z, 3 -x.
/// </summary>
public class SFourWayArrow : MonoBehaviour
{
	public static SFourWayArrow self;

	public SFourWayArrowCell[] arrows;
	public Material matToon;
	public Material matOutLine;
	public float bounce = 0.3f;

	private SUnitScene target;

	/// <summary>
	/// The first one made is the scene's; a live one isn't replaced (show points the arrows at it).
	/// </summary>
	public SFourWayArrow()
	{
		if (self == null)
		{
			self = this;
		}
	}

	/// <summary>
	/// size is the building's footprint in grid cells; the arrows sit half a cell outside it.
	/// </summary>
	public static void show(SUnitScene unit, int size)
	{
		self.target = unit;
		self.transform.position = unit.transform.position;
		NGUITools.SetActive(self.gameObject, true);
		float r = (size / 2f + 0.5f) * SIsland.self.gridRoot.cellSize;
		for (int i = 0; i < self.arrows.Length; i++)
		{
			SFourWayArrowCell arrow = self.arrows[i];
			Vector3 dir = Quaternion.Euler(0, i * 90, 0) * Vector3.forward;
			arrow.mParent = self;
			// The touch area (a BoxCollider) stretches with the size.
			if (arrow.collider is BoxCollider)
			{
				arrow.init(size);
			}
			arrow.transform.localPosition = dir * r;
			TweenPosition tp = arrow.tweenPos;
			if (tp != null)
			{
				tp.from = dir * r;
				tp.to = dir * (r + self.bounce);
				tp.style = UITweener.Style.PingPong;
				tp.Reset();
				tp.Play(true);
			}
		}
		setMatToon();
	}

	public static void hide()
	{
		if (self != null)
		{
			self.target = null;
			NGUITools.SetActive(self.gameObject, false);
		}
	}

	public static void setMatToon()
	{
		setMat(self.matToon);
	}

	public static void setMatOutLine()
	{
		setMat(self.matOutLine);
	}

	private static void setMat(Material mat)
	{
		for (int i = 0; i < self.arrows.Length; i++)
		{
			Renderer r = self.arrows[i].renderer;
			if (r != null && mat != null)
			{
				r.material = mat;
			}
		}
	}

	/// <summary>
	/// The building may be dragged or may jump, so the arrows move with it each frame.
	/// </summary>
	void LateUpdate()
	{
		if (target != null)
		{
			transform.position = target.transform.position;
		}
	}

	public void OnClick()
	{
		if (target != null)
		{
			target.OnClick();
		}
	}

	public void OnPress(bool isPressed)
	{
		if (target != null)
		{
			target.OnPress(isPressed);
		}
	}

	public void OnDrag(Vector2 delta)
	{
		if (target != null)
		{
			target.OnDrag(delta);
		}
	}
}
