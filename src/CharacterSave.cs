/*
 * Serializable data for one character's conversation progress: name, number, last message, three
 * readiness flags, two trackers starting at 1, and string lists for the user and CPU logs, waiting
 * dialog, choices, flags and jumps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CharacterSave 
{
	public string charName;
	public string phoneNumber;
	public string lastText;
	public bool charChoiceReady;
	public bool charShowChoice;
	public bool charResponseReady;
	public int charChoiceTraker = 1;
	public int charSetTraker = 1;
	public List<string> charUserLog = new List<string>();
	public List<string> charCpuLog = new List<string>();
	public List<string> dialogWaiting = new List<string>();
	public List<string> charChoices = new List<string>();
	public List<string> charFlags = new List<string>();
	public List<string> charJumps = new List<string>();
}
