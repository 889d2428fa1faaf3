// Stand-in for the gameplay framework's triggers: a Trigger sets off the Triggerable joined to it.
using UnityEngine;

public class Trigger : MonoBehaviour
{
	public Triggerable triggerable;
}

public class Triggerable : MonoBehaviour { }
