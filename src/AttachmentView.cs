using UnityEngine;

/// <summary>
/// The screen of unlocked photos, videos and sounds.
/// </summary>
public class AttachmentView : MonoBehaviour {
	/// <summary>
	/// Kept in the game state, so it is saved.
	/// </summary>
	public bool hasUnreadAttachments{
		get{ return FlipperGameManager.main.gameState.unreadAttachments; }
		set{ FlipperGameManager.main.gameState.unreadAttachments = value; }
	}
}
