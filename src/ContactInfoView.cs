/*
 * Fills the contact detail panel for one ContactInfo, showing each field only as far as the game
 * manager's contact knowledge allows. Unknown address, company and job show "???". HeaderPrep
 * shows Header for messaging and HeaderAlt otherwise, keeping exactly one of the two active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContactInfoView : MonoBehaviour {
	private const string UNKNOWN = "???";
	public Sprite defaultImage;
	public Image image;
	public Text nameText;
	public Text number;
	public Text address;
	public Text company;
	public Text job;
	public GameObject Header;
	public GameObject HeaderAlt;
	
	public void UpdateInfo(ContactInfo info){
		ContactKnowledge k = FlipperGameManager.main.contactKnowledge.GetCharacterFlags (info.name);
		ContactInfo ci = ContactDatabase.main.GetEntryByName (info.name);
		// The number is shown whatever numberKnown says.
		number.text = info.number;
		image.sprite = FlipperGameManager.main.contactKnowledge.CheckForImage (info.name);
		// A contact with excludeFromContacts shows its name even when the name is not known. A
		// blank displayName falls back to the entry's own name.
		if (k.nameKnown || ci.excludeFromContacts) {
			nameText.text = string.IsNullOrEmpty (info.displayName) ? info.name : info.displayName;
		} else {
			nameText.text = "Unknown Caller";
		}
		if (k.addressKnown) {
			address.text = info.address;
		} else {
			address.text = UNKNOWN;
		}
		if (k.companyKnown) {
			company.text = info.company;
		} else {
			company.text = UNKNOWN;
		}
		if (k.jobKnown) {
			job.text = info.job;
		} else {
			job.text = UNKNOWN;
		}

	}

	public void HeaderPrep(bool isMessaging){
		if (isMessaging) {
			Header.SetActive (true);
			HeaderAlt.SetActive (false);
		} else {
			Header.SetActive (false);
			HeaderAlt.SetActive (true);
		}
	}

	
}
