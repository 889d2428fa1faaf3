// Stand-in for the gameplay framework's DialogLine: one line of a dialogue package, with who says it,
// its text and how long it plays.
using UnityEngine;

public class DialogLine
{
	public string character;
	public string text;
	public float duration;
	public bool isLoaded;
	public SystemLanguage language;

	public void Load(SystemLanguage language, bool async, bool force)
	{
		this.language = language;
		isLoaded = true;
	}
}
