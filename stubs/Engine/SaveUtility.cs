// Stand-in for the gameplay framework's SaveUtility: counts the saves, unloads and profile deletions
// asked for; the framework's save files have no part in this game.
public static class SaveUtility
{
	public static int saveCount;
	public static int unloadCount;
	public static int deleteProfilesCount;

	public static void SaveGame() { saveCount++; }

	public static void UnloadGame() { unloadCount++; }

	public static void DeleteAllProfiles() { deleteProfilesCount++; }
}
