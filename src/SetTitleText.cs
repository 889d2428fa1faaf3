/*
 * When the component starts, sets the attached Text to androidText on every platform.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class SetTitleText : MonoBehaviour {

	public string iosText = "1.51exfiltrati0n.ipa";
	public string androidText = "1.51exfiltrati0n.apk";
	public string windowsText = "1.51exfiltrati0n.exe";

	// Use this for initialization
	void Start () {
		Text textComponent = GetComponent<Text>();
		textComponent.text = androidText;
	}
}
