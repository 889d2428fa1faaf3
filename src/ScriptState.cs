/*
 * A saved resume point: the script's ID, the node ID, and the name used in log messages.
 */
using UnityEngine;
using System;
using VelveZo.NightScript;

[Serializable]
public class ScriptState{
	public int nodeID;
	public int scriptID = -1;
	public string scriptName = string.Empty;
}
