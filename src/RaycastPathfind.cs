using UnityEngine;
using System.Collections;

public delegate void DelegateWithParam(object obj);
public delegate bool CanMoveDelaget(float scale,Vector3 toPos,Transform target);
/// <summary>
/// Moves along its own facing toward mToPos. seek casts one ray and, when it is blocked away from
/// the target, spreads candidate points sideways from the hit.
/// </summary>
public class PathFindingByRaycast : MonoBehaviour {

	/// <summary>
	/// if follow target
	/// 是否跟随目标.
	/// </summary>
	public bool isFollowTarget = true ;
	/// <summary>
	/// th target.
	/// 目标
	/// </summary>
	public Transform mTarget = null ;
	/// <summary>
	/// the layers of obsturction ;
	/// 障碍物层
	/// </summary>
	public LayerMask obstructLayer ;
	/// <summary>
	/// the layers of target  
	/// 目标层
	/// </summary>
	public LayerMask targetLayer;
	/// <summary>
	/// if diffusion vertically .
	/// 是否垂直扩散查找目标点
	/// </summary>
	public bool isVerticalDiffusion = true ;
	/// <summary>
	/// the size of grid.
	/// 格子的大小
	/// </summary>
	public float gridSize = 1f;
	/// <summary>
	/// the distant of max Diffusion
	/// 最大扩散距离
	/// </summary>
	public int maxDiffusion = 3;
	/// <summary>
	/// the speed of to walk .
	/// 走动的速度
	/// </summary>
	public float speed = 1f;
	/// <summary>
	/// the speed of turning.
	/// 转向速度
	/// </summary>
	public float turningSpeed = 1f;
	/// <summary>
	/// the distance of arriving .
	/// 到达目标点的距离认定
	/// </summary>
	public float arriveDistance = 0.5f;
	/// <summary>
	/// the distance when each speed deceleration begins to take place.
	/// 缓减速的距离
	/// </summary>
	public float slowdownDistance ;
	/// <summary>
	/// if can move.
	/// 是否可以移动
	/// </summary>
	public bool  canMove = true ;
	/// <summary>
	/// if arrived .
	/// 判定是否已经到达终点
	/// </summary>
	public bool isArrived = false ;
	/// <summary>
	/// the position that going to.
	/// 前往的目标点
	/// </summary>
	public Vector3 mToPos = Vector3.zero ;
	/// <summary>
	/// the extra offset.
	/// 附加的偏移
	/// </summary>
	public Vector3 offset = Vector3.zero ;
	/// <summary>
	/// debug flag .
	/// 调试标记
	/// </summary>
	public bool isDebug = true ;
	private Transform tr;
	/// <summary>
	/// Lowest share of speed used when facing away from the target, so the unit keeps creeping
	/// forward while it turns.
	/// </summary>
	private float minMoveScale = 0.05f ;
	/// <summary>
	/// to move distance .
	/// 即将移动的距离
	/// </summary>
	private Vector3 mDistance = Vector3.zero ;
	/// <summary>
	/// target's direction .
	/// 目标方向
	/// </summary>
	private Vector3 targetDirection = Vector3.zero ;
	/// <summary>
	/// raycast hit infor.
	/// 射线的碰撞信息
	/// </summary>
	[HideInInspector]
	private RaycastHit hitInfor = new RaycastHit();
	/// <summary>
	/// the moveving path vectors.
	/// 已经走过去的点
	/// </summary>
	private ArrayList pathVectors = new ArrayList();
	/// <summary>
	/// the diffusion points 
	/// 当前扩散出来的点
	/// </summary>
	private ArrayList currDiffusionPoint = new ArrayList();
	/// <summary>
	/// there will to do when moving .
	/// 在行动时出发事件调用
	/// </summary>
	private DelegateWithParam onMove;

	public Transform transform
	{
		get
		{
			if(tr == null)
			{
				tr = this.gameObject.transform;
			}
			return tr;
		}
	}
	/// <summary>
	/// mTarget must be set before Start. Its position is read once here, so later moves of the
	/// target are not picked up by this call.
	/// </summary>
	void Start () {
		// find path
		seek(mTarget.position);
		
		// can move
		canMove = true ;
	}
	
	// Update is called once per frame
	void Update () {

		if(canMove && !isArrived)
		{
			// Also sets targetDirection, so it must run before RotateTowards.
			mDistance = CalculateVelocity(transform.position) ;

			RotateTowards(targetDirection) ;

			// offset is added after the speed clamp, so it is not limited by the remaining
			// distance.
			transform.Translate((this.mDistance+offset) * Time.deltaTime,Space.World) ;

			// invoke method
			if(onMove != null)
			{
				onMove(this) ;
			}
		}
	}

	/// <summary>
	/// Calculates the velocity.
	/// 计算速度，这是用于移动的速度
	/// </summary>
	/// <returns>The velocity.</returns>
	/// <param name="fromPos">From position.</param>
	private Vector3 CalculateVelocity (Vector3 fromPos)
	{
		
		Vector3 dist = mToPos - fromPos;
		float distMag = dist.magnitude;

		// Speed ramps down linearly inside slowdownDistance, and the scale is 1 beyond it.
		float slowdownScale = Mathf.Clamp01(distMag / slowdownDistance);

		targetDirection = dist ;
		
		

		//Arrived
		if (distMag <= arriveDistance)
		{
			// isArrived stays true after this, so Update stops moving the unit until something
			// clears it.
			if (!isArrived)
			{
				isArrived = true;
				onArrive();
			}
			return Vector3.zero;
		}

		
		Vector3 forward = Vector3.zero ;
		forward = tr.forward ;
		
		float dot = Vector3.Dot(dist.normalized, forward);
		// Example: speed 2, dot 0.5, and 1 unit left with slowdownDistance 2 gives 2 * 0.5 * 0.5 =
		// 0.5.
		float speed = this.speed * Mathf.Max(dot, minMoveScale) * slowdownScale;
		

		// average time .
		if (Time.deltaTime > 0)
		{
			// Caps one frame's step at the remaining distance. For example, 0.6 left at deltaTime
			// 0.02 allows at most 30.
			speed = Mathf.Clamp(speed, 0, distMag / Time.deltaTime);
		}

		return forward * speed;
	}


	/// <summary>
	/// Rotates towards .
	/// 旋转
	/// </summary>
	/// <param name="dir">Dir.</param>
	protected virtual void RotateTowards (Vector3 dir)
	{
		// Any exception here is logged and the rotation is left as it was.
		try
		{
			Quaternion tempRotation = tr.rotation;
			
			Quaternion targetRotation = Quaternion.LookRotation(dir);
			
			// over time 
			tempRotation = Quaternion.Slerp (tempRotation,targetRotation, turningSpeed*Time.fixedDeltaTime); 
			
			// set quater to contnet vector3to
			Vector3 tempV3 = tempRotation.eulerAngles ;
			
			tempRotation = Quaternion.Euler(tempV3);
			
			
			tr.rotation = tempRotation ;
		}catch(System.Exception e)
		{
			Debug.Log(e);
		}
	}

	/// <summary>
	/// Calback when i am arriving .
	/// 到达时的回调方法
	/// </summary>
	private void onArrive()
	{

	}

	/// <summary>
	/// start finding path to target
	/// 开始查找目标点，并移动到该点
	/// </summary>
	/// <param name="toPos">ToPos.</param>
	public void seek(Vector3 toPos)
	{
		// Every call appends the current position to pathVectors, so the list grows with each
		// seek.
		mToPos = toPos ;
		
		// add current path .
		pathVectors.Add(this.transform.position) ;
		
		
		Vector3 midV3 = Vector3.zero ;

		// original
		Vector3 right = mToPos - transform.position ;
		// The ray runs exactly the straight-line distance, so obstacles beyond the target are not
		// hit.
		float moveDis = Vector3.Distance(mToPos,transform.position) ;
		// ray finding

		if (Physics.Raycast (transform.position, right, out hitInfor, moveDis, obstructLayer)) 
		{
			midV3 = hitInfor.point ;
			
			// Straight arriving target point
			if(Vector3.Distance(midV3,mToPos) <= arriveDistance)
			{
				// arrived target point
				pathVectors.Add(midV3) ;
			}else
			{
				// Steps back a third of a grid cell along the ray, so the spread starts short of
				// the obstacle's surface.
				midV3 = midV3 - (right.normalized) * gridSize / 3 ;
				currDiffusionPoint = getDiffusionPoint(midV3,mToPos) ;
			}
			
			
		}
		
	}
	
	/// <summary>
	/// check target point and diffusion of point .
	/// 检查目标点和扩散扩散点
	/// </summary>
	/// <returns>The diffusion point.</returns>
	/// <param name="fromPos">From position.</param>
	/// <param name="toPos">To position.</param>
	private ArrayList getDiffusionPoint(Vector3 fromPos,Vector3 toPos)
	{
		ArrayList reArr = new ArrayList() ;
		
		
		Vector3 normalV3 = toPos - fromPos ;
		
		if(isVerticalDiffusion)
		{
			// diffusion with vertical
			float alpha = 1f;
			float beta = 0 ;
			
			// (z, 0, -x) is perpendicular to the direction in the XZ plane, and y is ignored.
			// Example: (3, 0, 4) gives (4, 0, -3), which normalizes to (0.8, 0, -0.6).
			alpha = normalV3.z;
			beta = -(normalV3.x);

			Vector3 diffusionV3 = new Vector3(alpha,0,beta) ;
			diffusionV3 = diffusionV3.normalized * gridSize ;
			
			// Returns 2 * maxDiffusion points, one on each side per step, nearest first.
			for(int i=1;i <= maxDiffusion;i++)
			{
				reArr.Add(fromPos+(diffusionV3*i)) ;
				reArr.Add(fromPos-(diffusionV3*i)) ;
			}
			
		}else
		{
			// diffusion command .
			if(Mathf.Abs(fromPos.x - toPos.x ) < 0.5f)
			{
				// x 为0
				for(int i = 1 ; i<= maxDiffusion ; i++)
				{
					// The x values differ by less than 0.5, so the target lies along z and the
					// spread runs along x.
					reArr.Add(fromPos+new Vector3(i*gridSize,0,0)) ;
					reArr.Add(fromPos-new Vector3(i*gridSize,0,0)) ;
				}
				
			}else if(Mathf.Abs(fromPos.z - toPos.z ) < 0.5f)
			{
				// z 为0
				for(int i = 1 ; i<= maxDiffusion ; i++)
				{
					// The z values differ by less than 0.5, so the target lies along x and the
					// spread runs along z.
					reArr.Add(fromPos+new Vector3(0,0,i*gridSize)) ;
					reArr.Add(fromPos-new Vector3(0,0,i*gridSize)) ;
				}
				
			}else
			{
				Vector3 newV3  = fromPos + new Vector3(gridSize,0,0) ;
				
				Vector3 dir = toPos-newV3 ;
				
				int offsetX = 1 ;
				int offsetZ = 1;
				
				// offsetX picks the x direction in which one grid step brings the point closer to
				// the target.
				if(dir.magnitude < normalV3.magnitude)
				{
					offsetX = 1 ;
				}else
				{
					offsetX = -1 ;
					
				}
				dir = new Vector3(gridSize,0,0)*offsetX;
				
				Vector3 temV3 = fromPos + dir;
				
				float temDis = Vector3.Distance(fromPos,temV3);
				// A blocked first step along x switches the spread to z. offsetZ is always 1.
				if(!Physics.Raycast(fromPos,dir,temDis,this.obstructLayer))
				{
					
					for(int i = 1 ;i <= maxDiffusion ;i++)
					{
						reArr.Add(fromPos+new Vector3(i*gridSize,0,0)*offsetX) ;
						reArr.Add(fromPos-new Vector3(i*gridSize,0,0)*offsetX) ;
					}
				}else
				{
					for(int i = 1 ;i <= maxDiffusion ;i++)
					{
						reArr.Add(fromPos+new Vector3(0,0,i*gridSize)*offsetZ) ;
						reArr.Add(fromPos-new Vector3(0,0,i*gridSize)*offsetZ) ;
					}
				}
			}
			
			
		}
		
		return reArr ;
	}
}
