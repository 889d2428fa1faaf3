using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row in the alert list; AlertListView fills it through Setup.
/// </summary>
public class AlertView : MonoBehaviour {

	// being private with a serializefield is just to prevent more components getting these functions for now.
	[SerializeField]
	private Text headerText;
	[SerializeField]
	private Text messageText;
	[SerializeField]
	private Text timestampText;

	public void Setup(string header, string message, string timeStamp) {
        headerText.text = header;
        messageText.text = message;
        timestampText.text = timeStamp;
    }
}
