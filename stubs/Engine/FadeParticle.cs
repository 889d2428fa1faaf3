// Stand-in for the gameplay framework's FadeParticle: fades a particle effect's emission, kept here as
// a percentage of the full rate.
using System.Collections;
using UnityEngine;

public class FadeParticle : MonoBehaviour
{
	public float emissionPercent = 1f;

	public IEnumerator FadeEmission(float targetPercent, float time)
	{
		float start = emissionPercent;
		for(float t = 0f; t < time; t += Time.deltaTime)
		{
			emissionPercent = Mathf.Lerp(start, targetPercent, t / time);
			yield return null;
		}
		emissionPercent = targetPercent;
	}
}
