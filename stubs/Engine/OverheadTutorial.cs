// Stand-in for the gameplay framework's OverheadTutorial: a hint shown above the player.
using UnityEngine;

public class OverheadTutorial : MonoBehaviour
{
	public string tutorialText;
	public float height;
	public bool isShowing;

	public void TriggerTutorial(string text, float height)
	{
		tutorialText = text;
		this.height = height;
		isShowing = true;
	}

	public void EndTutorial() { isShowing = false; }
}
