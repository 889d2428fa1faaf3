using UnityEngine;
using System;

/// <summary>
/// Up to three answers offered on a thread from time on; choiceMade is 1 to 3 once picked, 0 before.
/// </summary>
public class ChatChoice{
	public string thread;
	public string[] choices;
	public DateTime time;
	public int choiceMade = 0;
	public bool isCancelled = false;

	public ChatChoice(string thr, string c1, string c2, string c3, DateTime t){
		thread = thr;
		choices = new string[]{ c1, c2, c3 };
		time = t;
	}
}
