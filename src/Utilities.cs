/*
 * Provides a relative-time label for past moments and a coroutine that animates typing a message
 * into a Text, with key sounds from AudioManager. TypeText first erases the existing text,
 * smoothly for up to 15 characters and then in jumps of 12. It then types the new text at varying
 * speeds. Now and then it types a short wrong run, using a small keyboard grid to pick a
 * neighbouring key, pauses, deletes the run and carries on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;





public static class Utilities{

	/// <summary>
	/// Checks go in order: under 10 seconds gives "Just now", then seconds, minutes, hours and
	/// days, each floored. A floored count of exactly 1 gets singular wording, so 90 seconds gives
	/// "1 minute ago" and 150 gives "2 minutes ago". A time in the future also gives "Just now".
	/// </summary>
	public static string TimeSince(System.DateTime time){
		System.TimeSpan diff = System.DateTime.Now.Subtract(time);
		if(diff.TotalSeconds < 10f){
			return string.Format("Just now", System.Math.Floor(diff.TotalMilliseconds));
		}else if(diff.TotalMinutes < 1f){
			return string.Format("{0} seconds ago", System.Math.Floor(diff.TotalSeconds));
		}else if(System.Math.Floor(diff.TotalMinutes) == 1){
			return string.Format("{0} minute ago", System.Math.Floor(diff.TotalMinutes));
		}else if(diff.TotalHours < 1f){
			return string.Format("{0} minutes ago", System.Math.Floor(diff.TotalMinutes));
		}else if(System.Math.Floor(diff.TotalHours) == 1){
			return string.Format("{0} hour ago", System.Math.Floor(diff.TotalHours));
		}else if(diff.TotalDays < 1f){
			return string.Format("{0} hours ago", System.Math.Floor(diff.TotalHours));
		}else if(System.Math.Floor(diff.TotalDays) == 1){
			return string.Format("{0} day ago", System.Math.Floor(diff.TotalDays));
		}else{
			return string.Format("{0} days ago", System.Math.Floor(diff.TotalDays));
		}
	}
	//Random texter
	private static char[][] keyboardGrid = new char[][] 
	{
		new char[] { '1','2','3','4','5','6','7','8','9','0','-' },
		new char[] { 'q','w','e','r','t','y','u','i','o','p','[' },
		new char[] { 'a','s','d','f','g','h','j','k','l',';','\"' },
		new char[] { 'z','z','x','c','v','b','n','m',',','.','/' },
	};

	/// <summary>
	/// Returns row as x and column as y for the lowercase of c, taking the first match. A character
	/// not in the grid logs and gives (-1, -1).
	/// </summary>
	private static Vector2 GetCharCoords(char c, char[][] arr){
		for(int i = 0; i < arr.Length; i++){
			for(int j = 0; j < arr[i].Length; j++){
				if(arr[i][j] == char.ToLower(c)){
					return new Vector2(i, j);
				}
			}
		}
		Debug.Log("Could not find "+ c);
		return new Vector2(-1, -1);
	}

	/// <summary>
	/// Picks one of the four neighbours, each with about a 25% chance. An edge falls through to the
	/// next branch, the left edge on to its right neighbour, and (-1, -1) comes back only when no
	/// branch applies.
	/// </summary>
	private static Vector2 NearbyCoords(Vector2 pos, char[][] arr){
		if(pos.x < 0 || pos.y < 0 || pos.x >= arr.Length || pos.y >= (arr[(int)pos.x]).Length){
			Debug.Log("Invalid coords passed to NearbyCoords "+ pos);
			return new Vector2(-1, -1);
		}else{
			float rand = Random.value;
			if(rand <= 0.25f && (pos.x+1) < arr.Length && pos.y < (arr[(int)pos.x+1]).Length){
				return new Vector2(pos.x+1, pos.y);
			}else if(rand <= 0.5 && (pos.x-1) >= 0 && pos.y < (arr[(int)pos.x-1]).Length){
				return new Vector2(pos.x-1, pos.y);
			}else if(rand <= 0.75 && (pos.y+1) < (arr[(int)pos.x]).Length){
				return new Vector2(pos.x, pos.y+1);
			}else if((pos.y-1) >= 0){
				return new Vector2(pos.x, pos.y-1);
			}else if((pos.y+1) < (arr[(int)pos.x]).Length){
				return new Vector2(pos.x, pos.y+1);
			}
		}

		return new Vector2(-1, -1);
	}

	public static IEnumerator TypeText(UnityEngine.UI.Text textObject, string text, bool allowMistakes = true){
		// The text "eMessage" counts as empty, so nothing is erased.
		if(textObject.text == "eMessage"){ textObject.text = string.Empty; }
		float textProgress = textObject.text.Length;
		
		float speed = 40f;
		
		float origTextProgress = textProgress;
		
		while(textProgress > 0){
			
			// Smooth deletion at 40 characters per second stops after 15 characters. For a
			// 40-character text it runs down to 25, then the next loop jumps to 13, 1 and 0.
			if(textProgress <= origTextProgress-15){
				
				break;
				
			}
			float newP = Mathf.MoveTowards(textProgress, 0, Time.deltaTime*speed);
			// A sound plays only when the whole part of the length drops, so there is one sound
			// per removed character even over many frames.
			if((int)(newP) < (int)(textProgress)){
				
				AudioManager.main.DeleteOneCharacter();
				
			}
			textProgress = newP;
			
			textObject.text = textObject.text.Substring(0, (int)textProgress);
			
			
			yield return null;
		}
		
		// Typing starts at 5 characters per second until the first character appears; each typed
		// character then draws a new speed between 10 and 40.
		speed = 5f;
		
		while(textProgress > 0){
			
			
			textProgress = Mathf.MoveTowards(textProgress, 0f, 12f);
			// One delete sound plays per jump of up to 12 characters, with 0.2 seconds between
			// jumps.
			AudioManager.main.DeleteOneCharacter();
			textObject.text = textObject.text.Substring(0, (int)textProgress);
			
			
			yield return new WaitForSeconds(.2f);
			
			
			
		}
		
		int minWait = 0;
		while(textProgress < text.Length){
			
			// About 1% of typing frames start a mistake. This needs more than 6 characters left
			// and at least 30 typing passes since the last mistake.
			if(allowMistakes && Random.value >= .99f && minWait <= 0 && textProgress < text.Length-6){
				minWait = 30;
				
				
				int randMistakeLength = Random.Range(5, 8);
				
				// The wrong run starts from the next 5 to 7 real characters, capped at half of
				// what is left; for example with 10 left the cap is 5. More than 6 left means the
				// run has at least 3 characters.
				string randomString = text.Substring((int)textProgress, Mathf.Min(randMistakeLength, (text.Length-(int)textProgress)/2));
				
				float rand = Random.value;
				int mistakeIndex = 0;
				// Only a leading space is skipped, so the mistake falls on index 0 or 1.
				if(randomString[mistakeIndex] == ' '){mistakeIndex++;}
				
				// Below 0.3 the character is dropped. Below 0.6 a neighbouring key is inserted
				// before it. Otherwise the run is cut at the mistake and ends with a neighbouring
				// key.
				if(rand < 0.3f){
					randomString = randomString.Remove(mistakeIndex, 1);
				}else if(rand < 0.6f){
					Vector2 coords = GetCharCoords(randomString[mistakeIndex], keyboardGrid);
					Vector2 newCoords = NearbyCoords(coords, keyboardGrid);
					// A character not on the grid gives a negative x, and then the character is
					// dropped instead and an error is logged.
					if(newCoords.x >= 0){
						randomString = randomString.Insert(mistakeIndex, keyboardGrid[(int)newCoords.x][(int)newCoords.y].ToString());
					}else{
						randomString = randomString.Remove(mistakeIndex, 1);
						Debug.LogError("Error Text Failed. Random String: "+ randomString);
					}
				}else{
					Vector2 coords = GetCharCoords(randomString[mistakeIndex], keyboardGrid);
					Vector2 newCoords = NearbyCoords(coords, keyboardGrid);
					if(newCoords.x >= 0){
						randomString = randomString.Remove(mistakeIndex).Insert(mistakeIndex, keyboardGrid[(int)newCoords.x][(int)newCoords.y].ToString());
					}else{
						randomString = randomString.Remove(mistakeIndex, 1);
						Debug.LogError("Error Text Failed. Random String: "+ randomString);
					}
				}
				// The wrong run is typed after the correct prefix, then deleted at 40 characters
				// per second after a 0.1 second pause. textProgress does not move during this, so
				// real typing resumes from the same point.
				float incorrectProgress = 0f;
				while(incorrectProgress < randomString.Length){
					float newP = Mathf.MoveTowards(incorrectProgress, randomString.Length, Time.deltaTime*speed);
					if((int)(newP) > (int)(incorrectProgress)){
						speed = Random.Range(10f, 40f);
						AudioManager.main.TypeOneCharacter();
					}
					incorrectProgress = newP;
					textObject.text = text.Substring(0, (int)textProgress) + randomString.Substring(0, (int)incorrectProgress);
					
					yield return null;
				}
				yield return new WaitForSeconds(0.1f);
				speed = 40f;
				while(incorrectProgress > 0){
					float newP = Mathf.MoveTowards(incorrectProgress, 0, Time.deltaTime*speed);
					if((int)(newP) < (int)(incorrectProgress)){
						AudioManager.main.DeleteOneCharacter();
					}
					incorrectProgress = newP;
					textObject.text = text.Substring(0, (int)textProgress) + randomString.Substring(0, (int)incorrectProgress);
					
					yield return null;
				}
			}
			
			// minWait counts down by one per typing pass and stops at zero.
			minWait = (int)Mathf.MoveTowards(minWait, 0, 1);
			
			// Progress is fractional, and a character appears only when its whole part rises.
			float newProgress = Mathf.MoveTowards(textProgress, text.Length, Time.deltaTime*speed);
			if((int)(newProgress) > (int)(textProgress)){
				speed = Random.Range(10f, 40f);
				AudioManager.main.TypeOneCharacter();
			}
			textProgress = newProgress;
			
			textObject.text = text.Substring(0, (int)textProgress);
			
			yield return null;
		}
	}
}
