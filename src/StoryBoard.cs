/*
 * One screen in a sequence of screens. OnEnter cancels any hide still pending from an earlier exit
 * and shows the screen. It sets the continue button's visibility, optionally starts the movie and
 * music, and then either transitions to the screen or marks it current. OnExit hides the screen
 * one second later through a coroutine, first stopping the movie when stopMovieOnExit is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using monoflow;
using UnityEngine.Events;
using VelveZo.NightScript;

public class StoryBoard : MonoBehaviour {

	[Header("Inspector Hookups")]
	public MPMP player;
	public RawImage image;
	public Button continueButton;

	[Header("Options")]
	[SerializeField]
	private bool motionTransition;
	[SerializeField]
	private bool playMusicOnEnter;
	[SerializeField]
	private bool playMovieOnEnter;
	[SerializeField]
	private bool stopMovieOnExit;
	[SerializeField]
	private bool skipMovieOniOS;
	[SerializeField]
	private bool buttonNotVisibleOnEnter;
	public bool isNotificationsScreen;
	private Coroutine pendingDisable;

    public void OnEnter(){
		// An exit still waiting to hide this screen is called off, so it stays shown.
		if (pendingDisable != null){
			StopCoroutine (pendingDisable);
		}
        gameObject.SetActive(true);
		if (continueButton != null){
			continueButton.gameObject.SetActive (!buttonNotVisibleOnEnter);
		}
		if (playMovieOnEnter){
			StartCoroutine (DoPlayMovie ());
		}
		if (playMusicOnEnter){
			PlayMusic();
		}
        if(motionTransition){
            FlipperGameManager.main.TransitionScreens(GetComponent<RectTransform>(), true, 0.2f);
        }else{
            FlipperGameManager.main.currentScreen = GetComponent<RectTransform>();
        }
    }
	public void OnExit(){
		// An inactive object cannot start coroutines, and it is already hidden anyway.
		if (gameObject.activeInHierarchy == false){
			return;
		}
		// The handle is kept so that a quick re-entry can stop this coroutine before it hides the
		// screen.
		pendingDisable = StartCoroutine (DisableAfterDelay (1));
	}

	IEnumerator DoPlayMovie(){
        // Skips when no player is set or it is already playing, so re-entering does not restart
        // the movie.
        if(player == null || player.IsPlaying())
            yield break;

		player.Load ();

		while (player.IsLoading()) 
			yield return null;

		player.Play ();
		// The image shows white only once playback starts; DisableAfterDelay sets it back to
		// black.
		image.color = Color.white;
	}

	void PlayMusic(){
        AudioManager.main.PlayMusic();
	}
	public void RegisterForNotifications(){
		RegisterForNotificationsStatic();
	}
	public static void RegisterForNotificationsStatic(){
		Debug.Log("Setting Notifications to On");
		// FlipperGameState.SetNotifications reads this key, and any non-zero value lets it
		// schedule.
		PlayerPrefs.SetInt("notif_enabled_",1);
	}
	IEnumerator DisableAfterDelay(float delay){
		yield return new WaitForSeconds (delay);
		if (stopMovieOnExit) {
			image.color = Color.black;
			player.Stop();
		}
        gameObject.SetActive(false);
	}


}
