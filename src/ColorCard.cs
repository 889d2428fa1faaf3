using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A full-screen black Image over everything, faded in and out between screens.
/// </summary>
public class ColorCard : MonoBehaviour {
	public static ColorCard main;
	public Image image;

	void Awake(){
		main = this;
	}

	public static Coroutine FadeToBlack(float time){
		return main.StartCoroutine(main.Fade(1f, time));
	}

	public static Coroutine FadeToPicture(float time){
		return main.StartCoroutine(main.Fade(0f, time));
	}

	private IEnumerator Fade(float alpha, float time){
		Color color = image.color;
		while(color.a != alpha){
			color.a = Mathf.MoveTowards(color.a, alpha, Time.deltaTime / time);
			image.color = color;
			yield return null;
		}
	}
}
