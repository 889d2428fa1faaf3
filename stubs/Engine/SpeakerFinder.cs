// Stand-in for the gameplay framework's SpeakerFinder: a character's Speaker is the one on its live
// actor.
public class SpeakerFinder
{
	public static SpeakerFinder main = new SpeakerFinder();

	/// <summary>
	/// Null when the character is unknown or not spawned.
	/// </summary>
	public Speaker FindSpeaker(string character)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(character);
		if(entry == null || entry.runtimeActor == null) return null;
		return entry.runtimeActor.GetComponent<Speaker>();
	}
}
