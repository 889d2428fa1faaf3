using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A shared asset holding a list of entries looked up by name.
/// </summary>
public class SingletonDatabase<T> : ScriptableObject where T : DatabaseEntry {
	public List<T> entries = new List<T>();

	/// <summary>
	/// Returns null when no entry has that name.
	/// </summary>
	public T GetEntryByName(string name){
		return entries.Find(e => e.name == name);
	}

	public List<string> GetEntryNames(){
		return entries.ConvertAll(e => e.name);
	}
}
