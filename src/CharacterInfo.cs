/*
 * Component on a character prefab that carries the character's CharacterSave and a dictionary of
 * named bool checks. ClearStats puts the save back to its starting state: no last message,
 * responses ready, choices not ready and both trackers at 1.
 */
using UnityEngine;
using System.Collections.Generic;
using Google2u;

public class CharacterInfo : MonoBehaviour {

	public IGoogle2uDB db;
	public IGoogle2uDB dbChoice;

	public CharacterSave saveData = new CharacterSave();

	public Dictionary<string, bool> checks = new Dictionary<string, bool>();

	/// <summary>
	/// Name, phone number, choices, flags and jumps are left as they are; only the logs, the
	/// waiting dialog and the progress fields are reset.
	/// </summary>
	public void ClearStats()
	{
		saveData.lastText = string.Empty;
		saveData.charChoiceReady = false;
		saveData.charResponseReady = true;
		saveData.charChoiceTraker = 1;
		saveData.charSetTraker = 1;
		saveData.charUserLog.Clear ();
		saveData.charCpuLog.Clear ();
		saveData.dialogWaiting.Clear ();
	}

	public void GetResponseData()
	{
		switch(saveData.charName){
		case "Jerry":
			break;
		case "Mike":
			break;
		case "Jenny":
			break;
		}
	}

	public void GetChoiceData()
	{
		switch(saveData.charName){
		case "Jerry":
			break;
		case "Mike":
			break;
		case "Jenny":
			break;
		}
	}

}
