// Stand-in for the gameplay framework's talk choice: the options offered to the player and the one
// picked (Else when cancelled or out of time).
public enum SelectedChoice { None, Left, Right, Top, Else }

public class TalkSelection
{
	public string left;
	public string right;
	public string top;
	public float timeLimit;
	public float elapsed;
	public SelectedChoice selected;
	public bool ended;

	public void Cancel() { selected = SelectedChoice.Else; }

	public void End() { ended = true; }
}
