// Stand-in for the gameplay framework's Interactable: an object the player can use, switched on or
// off one by one or all at once.
using UnityEngine;

public class Interactable : MonoBehaviour
{
	public static bool globalUseEnabled = true;

	public bool useEnabled = true;

	public void EnableUse(bool enable) { useEnabled = enable; }

	public static void EnableGlobalUse(bool enable) { globalUseEnabled = enable; }
}
