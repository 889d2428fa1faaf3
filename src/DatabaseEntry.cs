/*
 * A serializable record that SingletonDatabase finds by its name field.
 */
using System;

[Serializable]
public class DatabaseEntry {
	public string name;
}
