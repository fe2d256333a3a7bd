/*
 * Animates a pooled air-raid object from a point above and beside a target down onto it, spinning
 * it as it goes. play sets the start and end points, resets progress and activates the object.
 * Update then advances a 0-to-1 progress value shaped by disCurve. When progress reaches 1, Update
 * invokes the callback, deactivates the object and, if autoReturn is set, gives it back to the
 * shared pool.
 */
using UnityEngine;

public class SAttackAirRaid : MonoBehaviour
{
	public float speed = 1f;
	private Vector3 diff = Vector3.zero;
	private Vector3 fromPos = Vector3.zero;
	private Vector3 toPos = Vector3.zero;
	public AnimationCurve disCurve;

	private Transform tr;
	private float time = 0f;
	private DelegateWithParam onFinish;
	public object callbackPara;
	private bool isPlaying = false;
	private bool autoReturn;

	public Transform transform
	{
		get
		{
			if(tr == null)
				tr = gameObject.transform;
			return tr;
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Spins at 180 degrees per second around Y every frame, whether or not a flight is
		// playing.
		this.transform.Rotate(Vector3.up, Time.deltaTime * 180f);
		if(this.isPlaying)
		{
			if(this.time > 0f)
			{
				// After the first frame, the step is scaled by the curve value at the current
				// progress, so the curve shapes speed as well as position.
				this.time += Time.deltaTime * this.speed * this.disCurve.Evaluate(this.time) * 6f;
			}
			else
			{
				// The first frame uses a plain linear step to move progress off zero.
				this.time += Time.deltaTime * this.speed;
			}
			if(this.time > 1f)
			{
				this.time = 1f;
			}
			this.transform.position = this.fromPos + this.diff * this.disCurve.Evaluate(this.time);
			// Clamping above makes this exact comparison reliable.
			if(this.time == 1f)
			{
				this.isPlaying = false;
				if(this.onFinish != null)
				{
					this.onFinish(this);
				}
				NGUITools.SetActive(this.gameObject, false);
				if(autoReturn)
				SEffectPool.attackAirRaidPool.returnObject(this);
			}
		}
	}

	public void play(Vector3 pos, float speed, DelegateWithParam callback, object callbackPara, bool autoReturn = true)
	{
		this.autoReturn = autoReturn;
		this.speed = speed;
		this.transform.localScale = Vector3.one;
		this.onFinish = callback;
		this.callbackPara = callbackPara;
		this.toPos = pos;
		// For a target at (0,0,0) the start is (3,15,3) and diff is (-3,-15,-3).
		this.fromPos = this.toPos + Vector3.up * 15f + new Vector3(3f, 0f, 3f);
		this.transform.position = this.fromPos;
		this.diff = this.toPos - this.fromPos;
		this.time = 0f;
		this.isPlaying = true;
		NGUITools.SetActive(this.gameObject, true);
	}
}
