/*
 * Shows a range ring that keeps itself centred on a target while visible.
 */
using UnityEngine;

public class SAttackRange : MonoBehaviour
{
	public Transform tr;
	private bool isShow;
	private Transform target;
	private Vector3 pos = Vector3.zero;

	void Start()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			UISprite c = child.GetComponent<UISprite>();
			if(c != null)
			{
				// Gives every child sprite the overlay shader at start-up.
				c.material.shader = Shader.Find("Unlit/Transparent Colored Overlay");
			}
		}
	}

	public void show(Transform target, float r, Color? color = null)
	{
		this.target = target;
		// The radius scales x and z, and y stays 1, so the ring is flat. For example, r = 5 gives
		// a scale of (5,1,5).
		this.tr.localScale = new Vector3(r, 1f, r);
		this.isShow = true;
		this.setColor(color ?? Color.white);
		// Runs Update once right away so the ring is on the target before it becomes visible.
		this.Update();
		NGUITools.SetActive(base.gameObject, true);
	}

	private void setColor(Color color)
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			UISprite c = child.GetComponent<UISprite>();
			if(c != null)
			{
				c.color = color;
			}
		}
	}

	private void Update()
	{
		if(this.isShow)
		{
			// target must stay non-null for as long as the ring is shown.
			this.pos = this.target.position;
			this.tr.position = this.pos;
		}
	}

	public void hide()
	{
		this.isShow = false;
		NGUITools.SetActive(base.gameObject, false);
	}
}
