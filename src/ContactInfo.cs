/*
 * Serializable contact record: display name, picture, number, address, job, company, notes and two
 * flags.
 */
using UnityEngine;
using System;

[Serializable]
public class ContactInfo : DatabaseEntry {
	public string displayName;
	public Sprite image;
	public string number;
	public string address;
	public string job;
	public string company;
	public string notes;

	public bool excludeFromContacts;
	public bool typesMessages;
}
