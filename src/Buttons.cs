/*
 * Drives one contact entry: on start the first child Text shows the character's name, and each
 * frame the second copies the character's last message. Selecting it loads that character into the
 * shared ChatLog and swaps the contacts screen for messaging.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {
	private GlobalManager manager;
	public CharacterInfo character;
	private UnityEngine.UI.Text[] t;

	// Use this for initialization
	void Start () {

		manager = GameObject.Find ("MenuManager").GetComponent<GlobalManager>();
		t = gameObject.GetComponentsInChildren<UnityEngine.UI.Text> ();
		t[0].text = character.saveData.charName;
	}
	
	// Update is called once per frame
	void Update () {

		t [1].text = character.saveData.lastText;
	}

	public void SelectCharacter()
	{

		UnityEngine.UI.Text[] t = gameObject.GetComponentsInChildren<UnityEngine.UI.Text> ();
		// The prefab is found by the name shown in the first Text, so that text must match a
		// prefab name under Flipper/Characters.
		GameObject obj = Resources.Load ("Flipper/Characters/" + t [0].text) as GameObject;
		ChatLog.character = obj.GetComponent<CharacterInfo> ();
		ChatLog.userLog = ChatLog.character.saveData.charUserLog;
		ChatLog.cpuLog = ChatLog.character.saveData.charCpuLog;
		
		manager.messaging.SetActive (true); 
		manager.contacts.SetActive (false); 
	}

	public void Attachments() {

	}
}
