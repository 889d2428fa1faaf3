// Stand-in for the gameplay framework's character database: one entry a character, with its prefab
// and the live actor that registers itself. The host adds the entries.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterDatabase
{
	public static CharacterDatabase main = new CharacterDatabase();

	public List<CharacterEntry> entries = new List<CharacterEntry>();

	/// <summary>
	/// Null when no entry has the id.
	/// </summary>
	public CharacterEntry GetEntry(string id)
	{
		return entries.Find(e => e.id == id);
	}
}

[Serializable]
public class CharacterEntry
{
	public string id;
	public string name;
	public GameObject actorPrefab;
	public Actor runtimeActor;
}
