/*
 * Rebuilds the contacts list UI from the static contacts list whenever hasChanges is raised. It
 * destroys the old entries and resets DynamicHeight.contactHeight, then instantiates one
 * ContactMessage prefab per character. Each entry adds 325 to the height and gives its character
 * to the prefab's Buttons component. On start, except on iPhone builds, every character prefab
 * under Flipper/Characters has its stats cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ContactManager : MonoBehaviour {

	public static List<CharacterInfo> contacts = new List<CharacterInfo> ();

	public static bool hasChanges = true;

	void Start() {
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
		
			GameObject[] objs = Resources.LoadAll<GameObject> ("Flipper/Characters");
			
			foreach (var obj in objs) {
				
				CharacterInfo info = obj.GetComponent<CharacterInfo>();
				
				info.ClearStats();
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
			if (hasChanges) {
			UpdateContacts();
			}

	}
	private void UpdateContacts()
	{
		ResetContacts ();
		
		foreach (CharacterInfo info in contacts) {
			
			GameObject contactMessage = Instantiate(Resources.Load("Flipper/TextPrefabs/ContactMessage")) as GameObject;
			
			DynamicHeight.contactHeight += 325f;
			
			Buttons butt = contactMessage.GetComponent<Buttons>();
			butt.character = info;
			
			contactMessage.transform.SetParent(gameObject.transform, false);
			
		}
		hasChanges = false;
		
	}
	
	private void ResetContacts(){
		foreach(Transform t in gameObject.transform){
			Destroy(t.gameObject);
		}
		DynamicHeight.contactHeight = 0f;
	}
}
