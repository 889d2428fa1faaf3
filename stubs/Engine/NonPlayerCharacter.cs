// Stand-in for the gameplay framework's NonPlayerCharacter: an actor that walks to its destination at
// its max speed, one step each frame, and keeps the follow and walk-ahead orders it is given.
using UnityEngine;

public class NonPlayerCharacter : Actor
{
	public Transform followTarget;
	public float followMinDist;
	public float followMaxDist;
	public bool useWaypoints;
	public bool walkAhead;
	public Vector3 walkAheadDestination;
	public float aheadDist;
	private Vector3 _destination;
	private bool _hasDestination;

	public bool isMoving { get { return _hasDestination && transform.position != _destination; } }

	public void SetDestination(Vector3 destination, bool run)
	{
		_destination = destination;
		_hasDestination = true;
	}

	public Vector3 GetDestination() { return _destination; }

	public void SetFollow(Transform target, float minDist, float maxDist)
	{
		followTarget = target;
		followMinDist = minDist;
		followMaxDist = maxDist;
	}

	public void SetUseWaypoints(bool use) { useWaypoints = use; }

	public void SetWalkAhead(Transform target, Vector3 destination, float minDist, float maxDist, float ahead)
	{
		SetFollow(target, minDist, maxDist);
		walkAhead = true;
		walkAheadDestination = destination;
		aheadDist = ahead;
	}

	public void StopFollow()
	{
		followTarget = null;
		walkAhead = false;
	}

	void Update()
	{
		if(!isMoving) return;
		Vector3 toGo = _destination - transform.position;
		float step = maxSpeed * Time.deltaTime;
		float distance = toGo.magnitude;
		transform.position = distance <= step ? _destination : transform.position + toGo * (step / distance);
	}
}
