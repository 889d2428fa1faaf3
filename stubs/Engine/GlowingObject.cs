// Stand-in for the gameplay framework's GlowingObject: an object with a glow intensity.
using UnityEngine;

public class GlowingObject : MonoBehaviour
{
	public float intensity = 1f;
}
