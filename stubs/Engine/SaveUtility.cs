// Stand-in for the gameplay framework's SaveUtility: counts the saves, unloads and profile deletions
// asked for (the console game's save system has no part here).
public static class SaveUtility
{
	public static int saveCount;
	public static int unloadCount;
	public static int deleteProfilesCount;

	public static void SaveGame() { saveCount++; }

	public static void UnloadGame() { unloadCount++; }

	public static void DeleteAllProfiles() { deleteProfilesCount++; }
}
