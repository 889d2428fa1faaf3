/*
 * Serializable record of what the player knows about one character, keyed by charName, with one
 * bool per contact field; every flag starts false.
 */
using UnityEngine;
using System;

[Serializable]
public class ContactKnowledge {
	public string charName;
	public bool imageKnown;
	public bool nameKnown;
	public bool numberKnown;
	public bool addressKnown;
	public bool companyKnown;
	public bool jobKnown;


	public ContactKnowledge(string name){
		this.charName = name;
	}
}
