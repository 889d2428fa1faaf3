// Stand-in for the gameplay framework's level-load sequences: how a scene change is shown (a fade,
// by default). Scripts name one by its type.
public class LevelLoadSequence { }

public class FadingLoadSequence : LevelLoadSequence { }
