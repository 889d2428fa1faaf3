using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One photo or video of the attachment picker; a click sends it to the open thread.
/// </summary>
public class AttachmentButton : MonoBehaviour {
	public enum AttachmentType { Photo, Video }

	public AttachmentType type;
	public string id;

	void Start(){
		Button button = GetComponent<Button>();
		if(button != null){
			button.onClick.AddListener(Send);
		}
	}

	void Send(){
		FlipperGameManager.main.currentCharacterController.SendAttachment(type, id);
	}
}
