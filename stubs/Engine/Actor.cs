// Stand-in for the gameplay framework's Actor: a character in the scene. It keeps where it faces and
// looks and its speed, and registers itself as its database entry's live actor when it wakes.
using UnityEngine;
using VelveZo.Navigation2D;

[RequireComponent(typeof(NavMeshAgent2D))]
public class Actor : MonoBehaviour
{
	public string characterID;
	public NavMeshAgent2D agentRef;
	public bool lookAtCurrentSpeaker = true;
	public bool allowLookAnyDir;
	public float maxSpeed = 3f;
	public Vector3 facing;
	public Transform lookTarget;
	public Transform matchPosition;

	protected virtual void Awake()
	{
		agentRef = GetComponent<NavMeshAgent2D>();
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		if(entry != null) entry.runtimeActor = this;
	}

	/// <summary>
	/// The live actor of the database entry with that name, or null.
	/// </summary>
	public static Actor GetActorWithName(string name)
	{
		CharacterEntry entry = CharacterDatabase.main.entries.Find(e => e.name == name);
		return entry == null ? null : entry.runtimeActor;
	}

	public void FaceDirection(Vector3 direction) { facing = direction; }

	public void LookAt(Transform target) { lookTarget = target; }

	public void LookAway() { lookTarget = null; }

	public void SetMaxSpeed(float speed) { maxSpeed = speed; }

	public void SetMatchPosition(Transform target) { matchPosition = target; }
}
