using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// Moves its unit along A* paths: toward a target (a Transform, searched again as it moves, or a
/// point), round random points of one terrain (wander), or only finds out whether a point can be
/// reached. The unit hears of it through the callbacks given to init: onComplete with each new
/// path (it may still change the path's points), onMove every frame it moves and onArrive once it
/// is within endReachedDistance of the path's end. Each gets the path.
/// </summary>
[RequireComponent(typeof(Seeker))]
public class SAIPath : MonoBehaviour
{
	/// <summary>
	/// Whether the unit follows its path; a unit may search first and move once the path suits it.
	/// </summary>
	public bool canMove = true;
	/// <summary>
	/// Whether doRepeatTrySearchPath goes on searching again.
	/// </summary>
	public bool canSearch = true;
	/// <summary>
	/// Seconds between the searches of doRepeatTrySearchPath.
	/// </summary>
	public float repathRate = 0.5f;
	public float endReachedDistance = 0.5f;
	/// <summary>
	/// World units a second.
	/// </summary>
	public float speed = 1f;
	/// <summary>
	/// Added to the target's position, so units sent to one target don't end on one spot.
	/// </summary>
	public Vector3 offsetPos = Vector3.zero;
	/// <summary>
	/// The path being followed.
	/// </summary>
	public Path path;
	/// <summary>
	/// Where the last search headed, without offsetPos.
	/// </summary>
	public Vector3 targetPos;
	/// <summary>
	/// Set once the unit is at its path's end; cleared when a new path comes back.
	/// </summary>
	public bool TargetReached = false;

	private AICallback onComplete;
	private AICallback onMove;
	private AICallback onArrive;
	private Transform target;
	// The search whose path is awaited; a path that comes back for any other is dropped.
	private Path searching;
	// The index of the path point the unit is heading for.
	private int waypoint;
	private bool isPause = false;
	private bool isWander = false;
	private SGrid4Terrain.TerrainType wanderType;

	private Seeker _seeker;
	private Seeker seeker
	{
		get
		{
			if (_seeker == null)
			{
				_seeker = GetComponent<Seeker>();
			}
			return _seeker;
		}
	}

	public void init(AICallback onComplete, AICallback onMove, AICallback onArrive)
	{
		this.onComplete = onComplete;
		this.onMove = onMove;
		this.onArrive = onArrive;
	}

	/// <summary>
	/// Heads for the target as it stands now; doRepeatTrySearchPath follows it when it moves.
	/// Whether the unit moves is up to canMove. TargetReached stays as it was until the path comes
	/// back, so a unit that sends itself on from its onArrive isn't stopped by its own arrival.
	/// </summary>
	public void startPathFinding(Transform target)
	{
		newSearch(target, target.position);
	}

	public void startPathFinding(Vector3 target)
	{
		newSearch(null, target);
	}

	public void startPathFindingAndMove(Transform target)
	{
		startPathFinding(target);
		canMove = true;
	}

	/// <summary>
	/// Drops the path and any search, so the unit stands still. Wandering and canMove are left as
	/// they are.
	/// </summary>
	public void stopPathFinding()
	{
		CancelInvoke("repeatSearch");
		searching = null;
		path = null;
		target = null;
	}

	/// <summary>
	/// Searches again every repathRate seconds until the target is reached or canSearch is cleared,
	/// so a moving target is followed and a failed search is tried again.
	/// </summary>
	public void doRepeatTrySearchPath()
	{
		CancelInvoke("repeatSearch");
		InvokeRepeating("repeatSearch", repathRate, repathRate);
	}

	void repeatSearch()
	{
		if (!canSearch || (TargetReached && searching == null))
		{
			CancelInvoke("repeatSearch");
			return;
		}
		// The path in hand is followed until the new one comes back.
		if (searching == null)
		{
			search();
		}
	}

	/// <summary>
	/// Sails or walks to random points of the terrain, pausing 1 to 3 s at each, until stopWander
	/// or a new target. onArrive is called at each point.
	/// </summary>
	public void wander(SGrid4Terrain.TerrainType t)
	{
		wanderType = t;
		canMove = true;
		nextWander();
	}

	void nextWander()
	{
		newSearch(null, SGrid4Terrain.self.ChooseRandomDestination(wanderType));
		isWander = true;
	}

	public void stopWander()
	{
		isWander = false;
		CancelInvoke("nextWander");
	}

	/// <summary>
	/// Searches a path to pos and calls onCanReach with it when its end is within range of pos,
	/// else onCannotReach. A unit that cleared canMove first stays put; the path is the one it
	/// follows once canMove is set.
	/// </summary>
	public void canReach(Vector3 pos, float range, OnPathDelegate onCanReach, OnPathDelegate onCannotReach)
	{
		stopWander();
		stopPathFinding();
		targetPos = pos;
		searching = seeker.StartPath(transform.position, pos, delegate(Path p)
		{
			if (p != searching)
			{
				return;
			}
			searching = null;
			usePath(p);
			List<Vector3> points = p.vectorPath;
			if (points.Count > 0 && flatDistance(points[points.Count - 1], pos) <= range)
			{
				onCanReach(p);
			}
			else
			{
				onCannotReach(p);
			}
		});
	}

	/// <summary>
	/// Holds the unit where it is, keeping its path, until regain.
	/// </summary>
	public void pause()
	{
		isPause = true;
	}

	public void regain()
	{
		isPause = false;
	}

	void newSearch(Transform target, Vector3 pos)
	{
		stopWander();
		stopPathFinding();
		this.target = target;
		targetPos = pos;
		search();
	}

	void search()
	{
		if (target != null)
		{
			targetPos = target.position;
		}
		searching = seeker.StartPath(transform.position, targetPos + offsetPos, onPathComplete);
	}

	void onPathComplete(Path p)
	{
		if (p != searching)
		{
			return;
		}
		searching = null;
		usePath(p);
		if (onComplete != null)
		{
			onComplete(p);
		}
	}

	/// <summary>
	/// Follows p from its second point on, the first being where the unit stood when it searched.
	/// </summary>
	void usePath(Path p)
	{
		path = p;
		waypoint = p.vectorPath.Count > 1 ? 1 : 0;
		TargetReached = false;
	}

	void Update()
	{
		if (!canMove || isPause || TargetReached || path == null || path.vectorPath.Count == 0)
		{
			return;
		}
		List<Vector3> points = path.vectorPath;
		// A path changed by the unit may have fewer points than the one being followed.
		waypoint = Mathf.Min(waypoint, points.Count - 1);
		Vector3 pos = transform.position;
		float step = speed * Time.deltaTime;
		// Goes on to the next point whenever one is passed within this frame's step.
		while (step > 0f)
		{
			Vector3 to = points[waypoint];
			float dis = Vector3.Distance(pos, to);
			if (dis > step)
			{
				pos = pos + (to - pos) * (step / dis);
				break;
			}
			pos = to;
			step -= dis;
			if (waypoint == points.Count - 1)
			{
				break;
			}
			waypoint++;
		}
		Vector3 way = pos - transform.position;
		way.y = 0f;
		if (way.sqrMagnitude > 0f)
		{
			transform.rotation = Quaternion.LookRotation(way);
		}
		transform.position = pos;

		if (waypoint == points.Count - 1 && flatDistance(pos, points[waypoint]) <= endReachedDistance)
		{
			reach();
		}
		else if (onMove != null)
		{
			onMove(path);
		}
	}

	void reach()
	{
		TargetReached = true;
		CancelInvoke("repeatSearch");
		searching = null;
		Path p = path;
		if (onArrive != null)
		{
			onArrive(p);
		}
		// The unit may have been given somewhere else to go, or told to stop wandering.
		if (isWander && TargetReached)
		{
			Invoke("nextWander", Random.Range(1, 4));
		}
	}

	/// <summary>
	/// Distance on the ground plane; heights of a unit and a point on its way may differ.
	/// </summary>
	static float flatDistance(Vector3 a, Vector3 b)
	{
		return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
	}
}
