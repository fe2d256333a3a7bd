/*
 * Moves a projectile from where it was fired to a target over a normalized time that runs from 0
 * to 1. speedCurve sets how much of the distance has been covered, and heightCurve times addHeight
 * raises the arc. fire records the start and end points and enables the object. Update then steps
 * the flight each frame, follows the target if it is locked, and at the end works out hitPoint,
 * hides the object and calls the finish callback with this bullet.
 */
using UnityEngine;
using ServiceClientBuilder;

public class FBullet : MonoBehaviour {
	public ParticleSystem smokeEmitter; // The particle emitter doing the smoke

	public AnimationCurve speedCurve;
	public AnimationCurve heightCurve;
	
	private Transform tr;
	private Rigidbody rg;
	public float speed = 1.0f;
	private float shootAngle = 30.0f;
	private bool isOffense = true;
	
	private DelegateWithParam onFinishCallback;
	public object callbackPara;
	
	public Transform target;
	public int targetobjID;
	private bool isInit;
	private bool isFirNow = false;
	private Vector3 fromPos = Vector3.zero;
	private Vector3 toPos = Vector3.zero;
	private float addHeight = 1;
	private float time;
	private Vector3 mDistance = Vector3.zero;
	private Vector3 diff = Vector3.zero;
	public SUnit targetUnit;
	public Vector3 hitPoint = Vector3.zero;
	
	private bool isLockTarget = false;
	private bool needRotate = false;
	/// <summary>
	/// Caches the Transform in tr on first access, and Start sets the same field.
	/// </summary>
	public Transform transform {
		get {
			if(tr == null) {
				tr = gameObject.transform;
			}
			return tr;
		}
	}
	
	void Start() {
		if(isInit)
			return;
		isInit = true;
		tr = gameObject.transform;
		rg = gameObject.rigidbody;
	}
	
	/// <summary>
	/// Does nothing when target is null. A target that has an SUnit is aimed at its mbody,
	/// otherwise at its transform.
	/// </summary>
	public void fire(Transform target, float speed, float addHeight, bool needRotate, DelegateWithParam finishCallback, bool isOffense, bool isLockTarget) {
		if(target == null) {
			return;
		}
		if(!isInit)
			Start();
		this.isOffense = isOffense;
		this.speed = speed;
		this.target = target;
		this.isLockTarget = isLockTarget;
		this.needRotate = needRotate;
		this.addHeight = addHeight;
		this.targetobjID = target.GetInstanceID();
		this.onFinishCallback = finishCallback;
		fromPos = transform.position;
		targetUnit = target.GetComponent<SUnit>();
		if(targetUnit != null) {
			toPos = (targetUnit as SUnit).mbody.position;
		} else {
			toPos = target.position;
		}
		Vector3 diff = toPos - fromPos;
		Utl.RotateTowards(tr, diff);
		time = 0;
		isFirNow = true;
		NGUITools.SetActive(gameObject, true);
	}
	
	/// <summary>
	/// Gives the launch velocity needed to reach the target at the given elevation angle under
	/// Unity gravity, using the projectile range formula after adjusting the distance for the
	/// height difference.
	/// </summary>
	private Vector3 BallisticVel(Transform target, float speed, float angle) {
		Vector3 dir = target.position - transform.position; //target oriented vector
		float h = dir.y; //height diference
		dir.y = 0; //can't have inclination in this vector
		float dist = dir.magnitude; //distance (vector's size)
		float a = angle * Mathf.Deg2Rad; //convert angle to rad
		dir.y = dist * Mathf.Tan(a); //set Y to the tangent of the distance multiplied by the angle
		dist += h / Mathf.Tan(a); //distance corrected by the height difference
		//calculate speed
		float vel = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2 * a));
        return vel * dir.normalized; //return speed
	}

	void Update() {
		if(isFirNow) {
			// if the bullet target is dead, stop following it
			if(targetUnit!=null && targetUnit.isDead) {
				targetUnit = null;
				target=null;
				isLockTarget = false;
			}
			
			// A locked target is followed every frame; when it is not locked, the aim point set in
			// fire is kept.
			if(isLockTarget) {
				if(targetUnit != null) {
					toPos = (targetUnit as SUnit).mbody.position;
				} else {
					toPos = target.position;
				}
			}
			mDistance = toPos - fromPos;
			Vector3 pos = transform.position;

			// Lerp clamps its t to 0..1, so each frame advances time by 0.01 to 0.4; a flight
			// takes at least 3 and at most about 100 frames. Example: deltaTime 0.02, speed 10,
			// distance 10 gives t 0.02 and a step of about 0.018, so it lands in about 56 frames.
			time += Mathf.Lerp(0.01f, 0.4f, Time.deltaTime * speed * (1.0f / mDistance.magnitude));

			//这里是修改发射飞行物的方法，根据距离算出不同时间的速度曲线
			diff = mDistance * speedCurve.Evaluate(time);
			diff.y += heightCurve.Evaluate(time) * addHeight;

			if(needRotate) {
				Utl.RotateTowards(transform, diff);
			}
			pos = fromPos + diff;
			transform.position = pos;
			
			// Ends the flight and places hitPoint at the target's hurtPoint if it has one,
			// otherwise one unit above its body or above the bullet itself.
			if(time >= 0.999f) {
				isFirNow = false;
				if(targetUnit != null && targetUnit.hurtPoint != null) {
					hitPoint = targetUnit.hurtPoint.position;
				} else if(targetUnit != null) {
					hitPoint = targetUnit.mbody.position + new Vector3(0, 1, 0);
				} else {
					hitPoint = transform.position + new Vector3(0,1,0);
				}
				if(smokeEmitter != null) {
					smokeEmitter.Clear();
				}
				gameObject.SetActive(false);
				if(onFinishCallback != null) {
					onFinishCallback(this);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
	}
}
