/*
 * Scrolls a credits panel upward over duration seconds, running a music script at the start and
 * another at the end. BeginAndWait starts the scroll, then yields each frame until the elapsed
 * time reaches duration, so a caller can yield on it. Skip works only after SetSkippable(true) and
 * jumps the time straight to the end.
 */
using UnityEngine;
using System.Collections;
using VelveZo.NightScript;

public class ScrollingCredits : MonoBehaviour {
	public RectTransform scroll;
	public UnityEngine.UI.Button skipButton;
	public float duration = 60f;
	public Script startMusic;
	public Script stopMusic;
    bool _moving;
    bool _skippable;

    Vector2 _startPos = Vector2.zero;
    Vector2 _endPos = Vector2.zero;

    float _time;

    public IEnumerator BeginAndWait()
    {
        yield return StartCoroutine(_Begin());

        while (_time < duration)
        {
            yield return null; 
        }
    }

    IEnumerator _Begin()
    {
		startMusic.Run();
		FlipperGameManager.SetStatusBarEnabled(false);
        // Waits one frame before measuring the RectTransforms.
        yield return null;
        _moving = true;
        _startPos = -Vector2.up * 5f;
        // The travel covers this object's height plus the panel's own height, with 5 units of
        // margin at each end.
        _endPos = Vector2.up * (GetComponent<RectTransform>().rect.height + scroll.rect.height + 5f);
        _time = 0f;
    }

    void Update()
    {
        if (_moving)
        {
            // MoveTowards caps the time at duration, so the lerp fraction never passes 1.
            _time = Mathf.MoveTowards(_time, duration, Time.deltaTime);
	        scroll.anchoredPosition = Vector2.Lerp(_startPos, _endPos, _time / duration);
			if(_time >= duration) {
				_moving = false;
				stopMusic.Run();
			}
        }
    }

	public void Skip(){
		if(_skippable){
			// On its next call Update places the panel at its end position and stops moving.
			_time = duration;
			stopMusic.Run();
		}
	}
    public void SetSkippable(bool skippable){
        skipButton.gameObject.SetActive(skippable);
        _skippable = skippable;
    }
}
