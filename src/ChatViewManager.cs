using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chat screen: which thread is open and its header.
/// </summary>
public class ChatViewManager : MonoBehaviour {
	public Text headerText;

	public void OpenThread(string thread){
		FlipperGameManager.main.currentCharacterController = FlipperGameManager.main.GetControllerForCharacter(thread);
		UpdateHeader();
	}

	/// <summary>
	/// The chat screen's choice buttons hand the player's pick, 1 to 3, to the open thread.
	/// </summary>
	public void MakeChoice(int choice){
		FlipperGameManager.main.currentCharacterController.MakeChoice(choice);
	}

	/// <summary>
	/// Shows the open thread's contact as far as the player knows it; does nothing with no thread open.
	/// </summary>
	public void UpdateHeader(){
		CharacterChatController controller = FlipperGameManager.main.currentCharacterController;
		if(controller != null){
			headerText.text = FlipperGameManager.main.contactKnowledge.CheckForName(controller.threadName);
		}
	}
}
