/*
 * Fills a scan bar while the pointer is held on this element and drains it after release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FingerScanner : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public StoryBoardManager storyBoard;
	public RectTransform fillObject;
	public static bool isComplete = false;

	private bool fingerPressed;
	private int fingerCounter;

	void Update(){
		if(fingerPressed){
			// Holding adds 2 per frame, so from empty the bar reaches 100 after 50 frames. From
			// then on, every held frame sets the top anchor to 0 and calls FingerScanComplete
			// again.
			if(fingerCounter >= 100){
				fillObject.anchorMax = new Vector2(1f, 0f);
				storyBoard.FingerScanComplete();
			}else{
				fingerCounter += 2;
				fillObject.anchorMax = new Vector2(1f, fingerCounter / 100f);
			}
		}else if(fingerCounter > 0){
			// Releasing drains 1 per frame, half the fill rate.
			fingerCounter -= 1;
			fillObject.anchorMax = new Vector2(1f, fingerCounter / 100f);
		}
	}

	public void OnPointerDown(PointerEventData eventData){
		fingerPressed = true;
	}

	public void OnPointerUp(PointerEventData eventData){
		fingerPressed = false;
	}
	
	public static void CompleteScan(){
		isComplete = true;
	}
}
