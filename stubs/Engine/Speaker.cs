// Stand-in for the gameplay framework's Speaker: says a line for its duration (the line's own when
// given 0); what was said stays readable.
using System.Collections.Generic;
using UnityEngine;

public class Speaker : MonoBehaviour
{
	public List<string> spokenLines = new List<string>();
	private float _remaining;

	public bool isPlaying { get { return _remaining > 0f; } }

	public void PlayDialog(DialogLine line, float duration)
	{
		PlayDialog(line.text, duration > 0f ? duration : line.duration);
	}

	public void PlayDialog(string text, float duration)
	{
		spokenLines.Add(text);
		_remaining = duration;
	}

	public void StopDialog() { _remaining = 0f; }

	void Update()
	{
		if(_remaining > 0f) _remaining -= Time.deltaTime;
	}
}
