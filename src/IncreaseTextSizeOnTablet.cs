/*
 * On start, on a tablet, adds sizeIncrease, 3 by default, to the Text's font size.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class IncreaseTextSizeOnTablet : MonoBehaviour 
{
	public int sizeIncrease = 3;

	void Start()
	{
		if(FlipperGameManager.IsTablet())
		{
			GetComponent<Text>().fontSize += sizeIncrease;
		}
	}

}
