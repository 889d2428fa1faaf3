/*
 * Builds and keeps the scrollable list of alert rows. Populate destroys the current rows and
 * re-adds one per log entry through AddMessage, which makes each new row the first child so the
 * newest sits on top. The scroll-to-top button tweens the scroll position to 1 with iTween, and
 * starting a drag stops that tween so it does not fight the user.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

public class AlertListView : MonoBehaviour, IBeginDragHandler {

	public AlertView alertViewPrefab;
	public ScrollRect scrollRect;
	[SerializeField]
	private Button scrollToTopButton;

	private List<AlertView> alerts = new List<AlertView>();

	private void Start () {
		// The listener is wired only when both references are set in the inspector.
		if (scrollRect != null && scrollToTopButton != null) {
			scrollToTopButton.onClick.AddListener(ScrollToTop);
		}
	}

	/// <summary>
	/// Walks the log forwards; each row goes in as the first child, so the newest ends up first.
	/// </summary>
	public void Populate(AlertLog log){
		foreach(AlertView av in alerts){
			Destroy(av.gameObject);
		}
		alerts.Clear();
		for(int i = 0; i < log.messages.Count; i++){
			RecordedAlert rc = log.messages[i];
			AddMessage(rc.header,rc.message,rc.timestamp);
		}
	}

	public void AddMessage(string hdr, string msg, DateTime time){
		AlertView newLog = Instantiate(alertViewPrefab);
		// The header is upper-cased, and the relative time text is set once, when the row is
		// created.
		newLog.Setup(hdr.ToUpper(),msg,Utilities.TimeSince(time));
		RectTransform logRT = newLog.GetComponent<RectTransform>();
		logRT.SetParent(gameObject.transform);
		logRT.SetAsFirstSibling();
		// SetParent keeps world position by default, which can change the local scale, so it is
		// reset to one here.
		logRT.localScale = Vector3.one;
		alerts.Add(newLog);
	}

	private void ScrollToTop() {
		iTween.Stop(scrollRect.gameObject);
		// position should go from current to 1
		iTween.ValueTo(scrollRect.gameObject, iTween.Hash("from", scrollRect.verticalNormalizedPosition,
			"to", 1f,
			"time", 0.2f,
			"onupdatetarget", gameObject,
			"onupdate", "OnScrollRectTweenUpdate",
			"easetype", iTween.EaseType.easeOutQuad));
	}

	public void OnScrollRectTweenUpdate(float newValue) {
		scrollRect.verticalNormalizedPosition = newValue;
	}

	public void OnBeginDrag(PointerEventData data) {
		iTween.Stop(scrollRect.gameObject);
	}
}
