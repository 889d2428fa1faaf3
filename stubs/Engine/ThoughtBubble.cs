// Stand-in for the gameplay framework's ThoughtBubble: whether one was spawned recently (the host sets
// it; nothing here spawns bubbles).
public static class ThoughtBubble
{
	public static bool wasSpawnedRecently;
}
