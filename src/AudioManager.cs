using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's sounds; each one plays only when its setting is on.
/// </summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager main;

	public AudioSource alertSource;
	public AudioSource musicSource;
	public AudioSource typingSource;
	public List<AudioClip> musicTracks = new List<AudioClip>();
	public AudioClip typeClip;
	public AudioClip deleteClip;

	void Awake(){
		main = this;
	}

	public void PlayAlertSFX(){
		if(FlipperGameManager.settings.alertSfx){
			alertSource.Play();
		}
	}

	/// <summary>
	/// Plays one of musicTracks picked at random.
	/// </summary>
	public void PlayMusic(){
		if(FlipperGameManager.settings.music){
			musicSource.clip = musicTracks[UnityEngine.Random.Range(0, musicTracks.Count)];
			musicSource.Play();
		}
	}

	public void StopMusic(){
		musicSource.Stop();
	}

	public void TypeOneCharacter(){
		if(FlipperGameManager.settings.typingSfx){
			typingSource.PlayOneShot(typeClip);
		}
	}

	public void DeleteOneCharacter(){
		if(FlipperGameManager.settings.typingSfx){
			typingSource.PlayOneShot(deleteClip);
		}
	}
}
