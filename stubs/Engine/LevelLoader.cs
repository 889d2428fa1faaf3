// Stand-in for the gameplay framework's LevelLoader: loads a scene at a spawn point (it records what
// it was asked to load; scenes are engine assets that do not exist here) and keeps its options.
using System.Collections;

public class LevelLoader
{
	public static LevelLoader main = new LevelLoader();

	public bool showMenuOnLoad;
	public bool beginSceneOnLoad;
	public bool autosaveEnabled;
	public string loadedScene;
	public string loadedSpawnPoint;
	public LevelLoadSequence loadedSequence;

	/// <summary>
	/// Takes a frame, as a load does.
	/// </summary>
	public IEnumerator LoadLevel(string scene, string spawnPoint, LevelLoadSequence sequence)
	{
		loadedScene = scene;
		loadedSpawnPoint = spawnPoint;
		loadedSequence = sequence;
		yield return null;
	}
}
