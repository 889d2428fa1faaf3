// Stand-in for the gameplay framework's dialogue store: packages of lines by key. The host adds the
// lines; loading a package loads its lines, unloading unloads them.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Dialog
{
	private static Dictionary<string, Dictionary<string, DialogLine>> _packages = new Dictionary<string, Dictionary<string, DialogLine>>();

	public static void AddLine(string package, string key, DialogLine line)
	{
		if(!_packages.ContainsKey(package)) _packages[package] = new Dictionary<string, DialogLine>();
		_packages[package][key] = line;
	}

	/// <summary>
	/// Null when the package or the key is unknown.
	/// </summary>
	public static DialogLine GetLine(string package, string key)
	{
		Dictionary<string, DialogLine> lines;
		DialogLine line;
		return _packages.TryGetValue(package, out lines) && lines.TryGetValue(key, out line) ? line : null;
	}

	/// <summary>
	/// For a coroutine to yield; async takes a frame first.
	/// </summary>
	public static IEnumerator LoadPackage(string package, bool async)
	{
		if(async) yield return null;
		foreach(DialogLine line in Lines(package)) line.Load(SystemLanguage.English, async, false);
	}

	public static IEnumerator UnloadPackage(string package, bool async)
	{
		if(async) yield return null;
		foreach(DialogLine line in Lines(package)) line.isLoaded = false;
	}

	private static IEnumerable<DialogLine> Lines(string package)
	{
		Dictionary<string, DialogLine> lines;
		return _packages.TryGetValue(package, out lines) ? lines.Values : new List<DialogLine>();
	}
}
