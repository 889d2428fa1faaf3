// Stand-in for the gameplay framework's fade extensions: Fade and FadePitch on AudioSource, Fade on
// SpriteRenderer move the value over time, run by a Fader added to the same GameObject. A new fade
// of the same value replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class FadeExtensions
{
	public static void Fade(this AudioSource source, float volume, float time)
	{
		Fader.On(source).Run("volume", source.volume, v => source.volume = v, volume, time);
	}

	public static void FadePitch(this AudioSource source, float pitch, float time)
	{
		Fader.On(source).Run("pitch", source.pitch, v => source.pitch = v, pitch, time);
	}

	public static void Fade(this SpriteRenderer sprite, float alpha, float time)
	{
		Fader.On(sprite).Run("alpha", sprite.color.a, v => { Color c = sprite.color; c.a = v; sprite.color = c; }, alpha, time);
	}
}

public class Fader : MonoBehaviour
{
	private Dictionary<string, Coroutine> _running = new Dictionary<string, Coroutine>();

	public static Fader On(Component target)
	{
		Fader fader = target.GetComponent<Fader>();
		return fader != null ? fader : target.gameObject.AddComponent<Fader>();
	}

	public void Run(string value, float from, Action<float> set, float to, float time)
	{
		Coroutine running;
		if(_running.TryGetValue(value, out running)) StopCoroutine(running);
		_running[value] = StartCoroutine(Move(from, set, to, time));
	}

	private static IEnumerator Move(float from, Action<float> set, float to, float time)
	{
		for(float t = 0f; t < time; t += Time.deltaTime)
		{
			set(Mathf.Lerp(from, to, t / time));
			yield return null;
		}
		set(to);
	}
}
