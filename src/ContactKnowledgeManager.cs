/*
 * Links the saved per-character knowledge in FlipperGameState to the contact database and the
 * detail view. Lookups scan the database's entry names for an exact match, then read or create
 * that character's ContactKnowledge. UnlockVariable sets one flag or all six. It refreshes the
 * detail view only when the character's thread is the current one, and updates the chat header in
 * every case.
 */
using UnityEngine;

public class ContactKnowledgeManager {
	private FlipperGameState _state;
	private ContactInfoView _view;
	private ContactDatabase _info;

	public ContactKnowledgeManager(ContactInfoView view, ContactDatabase info, FlipperGameState state){
		_view = view;
		_info = info;
		_state = state;
	}

	/// <summary>
	/// Refreshes the view once per matching name; a name not in the database leaves the view
	/// unchanged.
	/// </summary>
	public void UpdateContactInfo(string character){
		foreach (string name in _info.GetEntryNames()) {
			if(name == character){
				_view.UpdateInfo (_info.GetEntryByName( name) );
			}
		}
	}
	/// <summary>
	/// Once the name is known, returns the display name, or the entry name when the display name is
	/// blank. Before that it returns the phone number. A character not in the database gives "???".
	/// </summary>
	public string CheckForName(string character){
		foreach (string name in _info.GetEntryNames()) {
			if (name == character) {
				ContactKnowledge know = _state.GetOrCreateKnowledgeList (character);
				ContactInfo info = _info.GetEntryByName (name);
				if (know.nameKnown) {
					return string.IsNullOrEmpty (info.displayName) ? info.name : info.displayName;
				} else {
					return info.number;
				}
			}
		}
		return "???";
	}
	/// <summary>
	/// Falls back to the "Party" entry's image when the character is not in the database, its image
	/// is not yet known, or its entry has no image.
	/// </summary>
	public Sprite CheckForImage(string character){
		foreach (string name in _info.GetEntryNames()) {
			if (name == character) {
				ContactKnowledge know = _state.GetOrCreateKnowledgeList (character);
				if (name == know.charName && know.imageKnown && _info.GetEntryByName(name).image != null) {
					return _info.GetEntryByName( name).image;
				}
			}
		}
		return _info.GetEntryByName("Party").image;
	}
	public void UnlockVariable(string character, ContactFlagType type, bool on){
		ContactKnowledge know = GetCharacterFlags (character);
		SetEnumFlag (type, know, on);
		if (FlipperGameManager.main.currentCharacterController != null && character == FlipperGameManager.main.currentCharacterController.threadName) {
			UpdateContactInfo (character);
		}
		FlipperGameManager.main.chatViewManager.UpdateHeader ();
	}
	/// <summary>
	/// If the state returns knowledge filed under a different name, a fresh all-false
	/// ContactKnowledge is returned instead. That object is never handed to the state, so flags set
	/// on it are not stored there.
	/// </summary>
	public ContactKnowledge GetCharacterFlags(string character){
		ContactKnowledge know = _state.GetOrCreateKnowledgeList (character);
		if (character == know.charName) {
			return know;
		} else {
			ContactKnowledge na = new ContactKnowledge (character);
			na.charName = character;
			_state.GetOrCreateKnowledgeList (na.charName);
			return na;
		}
	}



	
	/// <summary>
	/// Maps a flag type to one field; All and any type not listed give false.
	/// </summary>
	private bool GetEnumFlag(ContactFlagType type, ContactKnowledge know){
		if (type == ContactFlagType.Address) {
			return know.addressKnown;
		} else if (type == ContactFlagType.Company) {
			return know.companyKnown;
		} else if (type == ContactFlagType.Image) {
			return know.imageKnown;
		} else if (type == ContactFlagType.Job) {
			return know.jobKnown;
		} else if (type == ContactFlagType.Name) {
			return know.nameKnown;
		} else if (type == ContactFlagType.Number) {
			return know.numberKnown;
		}
		return false;
	}
	
	/// <summary>
	/// All sets all six fields at once; any other type not listed leaves know unchanged.
	/// </summary>
	private void SetEnumFlag(ContactFlagType type, ContactKnowledge know, bool on){
		if (type == ContactFlagType.All) {
			know.addressKnown = on;
			know.companyKnown = on;
			know.imageKnown = on;
			know.jobKnown = on;
			know.nameKnown = on;
			know.numberKnown = on;
		} else if (type == ContactFlagType.Address) {
				know.addressKnown = on;
		} else if (type == ContactFlagType.Company) {
			know.companyKnown = on;
		} else if (type == ContactFlagType.Image) {
			know.imageKnown = on;
		} else if (type == ContactFlagType.Job) {
			know.jobKnown = on;
		} else if (type == ContactFlagType.Name) {
			know.nameKnown = on;
		} else if (type == ContactFlagType.Number) {
			know.numberKnown = on;
		}
	}
}
