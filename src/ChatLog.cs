/*
 * Renders the active conversation from two static string logs into two child containers, child 0
 * for user lines and child 1 for CPU lines. Other code fills the logs and raises hasUserChanged or
 * hasCpuChanged. The next Update rebuilds only that side: it destroys the side's children,
 * instantiates one prefab per entry and then lowers the flag. Each entry adds 130 to the shared
 * DynamicHeight.messageHeight.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatLog : MonoBehaviour {

	public static CharacterInfo character;
	public static List<string> userLog = new List<string>();
	public static List<string> cpuLog = new List<string>();
	public static GameObject responses;
	public static GameObject choices;

	public static bool hasUserChanged = false;
	public static bool hasCpuChanged = false;
 
	public static int conversationTracker = 1;
	public static int userChoiceTraker = 1;

	// Use this for initialization
	void OnEnable () 
	{
		ResetCPUText ();
		ResetUserText ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (hasCpuChanged) {
			CheckCPUText();
		}
		if (hasUserChanged) {
			CheckUserText();
		}

	}

	private void CheckCPUText()
	{
		ResetCPUText ();
		
		for (int i = 0; i < cpuLog.Count; ++i) 
		{
			GameObject cpuText;

			// A "_spacer" entry takes its text from the other log at the same index, so userLog
			// must be at least as long as cpuLog here, and the reverse holds in CheckUserText.
			if(cpuLog[i] == "_spacer"){
				cpuText = Instantiate(Resources.Load("Flipper/TextPrefabs/Spacer_DialogText")) as GameObject;
				cpuText.GetComponentInChildren<UnityEngine.UI.Text>().text = userLog[i];
			}else{
				cpuText = Instantiate(Resources.Load("Flipper/TextPrefabs/CPU_DialogText")) as GameObject;
				cpuText.GetComponentInChildren<UnityEngine.UI.Text>().text = cpuLog[i];
			}

			DynamicHeight.messageHeight += 130f;

			// Passing false keeps the prefab's local layout values rather than its world position,
			// so the layout group places it.
			cpuText.transform.SetParent (transform.GetChild(1), false);

		}
		hasCpuChanged = false;
		
	}
	
	private void CheckUserText()
	{
		ResetUserText ();
		
		for (int i = 0; i < userLog.Count; ++i) 
		{

			GameObject userText;
			
			if(userLog[i] == "_spacer"){
				userText = Instantiate(Resources.Load("Flipper/TextPrefabs/Spacer_DialogText")) as GameObject;
				userText.GetComponentInChildren<UnityEngine.UI.Text>().text = cpuLog[i];
			}else{
				userText = Instantiate(Resources.Load("Flipper/TextPrefabs/User_DialogText")) as GameObject;
				userText.GetComponentInChildren<UnityEngine.UI.Text>().text = userLog[i];
			}

			DynamicHeight.messageHeight += 130f;

			userText.transform.SetParent (transform.GetChild(0), false);

		}
		hasUserChanged = false;
		
	}
	
	private void ResetCPUText ()
	{
		GameObject cpu = transform.GetChild (1).gameObject;

		// Destroy takes effect at the end of the frame, so the old children still exist while the
		// same call adds new ones.
		foreach (Transform t in cpu.transform) {
			Destroy (t.gameObject);
		}
	}
	
	private void ResetUserText ()
	{
		GameObject user = gameObject.transform.GetChild (0).gameObject;
		foreach (Transform t in user.transform) {
			Destroy (t.gameObject);
		}
	}
}
