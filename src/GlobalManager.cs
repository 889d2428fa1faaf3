using UnityEngine;

/// <summary>
/// The "MenuManager" object: the messaging and contacts panels a contact row switches between.
/// </summary>
public class GlobalManager : MonoBehaviour {
	public GameObject messaging;
	public GameObject contacts;
}
