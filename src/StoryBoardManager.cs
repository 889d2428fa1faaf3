using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Steps through storyBoards in order.
/// </summary>
public class StoryBoardManager : MonoBehaviour {
	public List<StoryBoard> storyBoards = new List<StoryBoard>();
	public int current = 0;

	public void UpdateSlide(){
		storyBoards[current].OnExit();
		current++;
		storyBoards[current].OnEnter();
	}

	/// <summary>
	/// FingerScanner calls this every frame while the finger stays down; only the first call
	/// advances.
	/// </summary>
	public void FingerScanComplete(){
		if(FingerScanner.isComplete){
			return;
		}
		FingerScanner.CompleteScan();
		UpdateSlide();
	}
}
