// Stand-in for the gameplay framework's PlayerCharacter: the player's actor. It opens talk choices
// (the host picks on the open selection) and keeps whether the player has control.
using UnityEngine;

public class PlayerCharacter : Actor
{
	public static PlayerCharacter main;

	public TalkSelection currentSelection;
	public bool controlEnabled = true;

	protected override void Awake()
	{
		base.Awake();
		main = this;
	}

	public TalkSelection InitiateChoice(string left, string right, string top, float timeLimit)
	{
		currentSelection = new TalkSelection { left = left, right = right, top = top, timeLimit = timeLimit };
		return currentSelection;
	}

	public void CancelChoice()
	{
		if(currentSelection != null && !currentSelection.ended) currentSelection.Cancel();
	}

	public void SetEnabled(bool enable) { controlEnabled = enable; }

	/// <summary>
	/// A positive time limit that runs out before a pick gives Else.
	/// </summary>
	void Update()
	{
		TalkSelection s = currentSelection;
		if(s == null || s.ended || s.selected != SelectedChoice.None || s.timeLimit <= 0f) return;
		s.elapsed += Time.deltaTime;
		if(s.elapsed >= s.timeLimit) s.selected = SelectedChoice.Else;
	}
}
