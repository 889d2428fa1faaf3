/*
 * Gives access to one shared ContactInfo database through main, which passes the _main cache field
 * by reference to SingletonAsset.getMain.
 */
using UnityEngine;

public class ContactDatabase : SingletonDatabase<ContactInfo> {
	private static ContactDatabase  _main = null;
	public static ContactDatabase main{
		get{
			return SingletonAsset.getMain<ContactDatabase>(ref _main);
		}
	}
}
