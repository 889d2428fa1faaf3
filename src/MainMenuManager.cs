using UnityEngine;

/// <summary>
/// The main menu's badges for unread alerts and attachments.
/// </summary>
public class MainMenuManager : MonoBehaviour {
	public GameObject alertBadge;
	public GameObject attachmentBadge;

	void Start(){
		CheckForUnreadAlerts();
		CheckForUnreadAttachments();
	}

	public void CheckForUnreadAlerts(){
		alertBadge.SetActive(FlipperGameManager.main.gameState.unreadAlerts > 0);
	}

	public void CheckForUnreadAttachments(){
		attachmentBadge.SetActive(FlipperGameManager.main.attachmentView.hasUnreadAttachments);
	}
}
