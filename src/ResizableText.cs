/*
 * Lets every live Text carrying this script share one global size boost. Each records its font
 * size on Awake and registers in a static list. UpdateTextSizeBoost then sets the boost and
 * resizes every registered one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(Text))]
public class ResizableText : MonoBehaviour 
{
	private float _initTextSize = 0f;

	private static List<ResizableText> _allResizableText = new List<ResizableText>();


	[Range(0f, 2f)]
	public float localScale = 1f;

	private static float _currentAddSize = 0f;


	private void Awake()
	{
		_initTextSize = GetComponent<Text>().fontSize;
		_allResizableText.Add(this);
		UpdateTextAtSize();
	}

	private void OnDestroy()
	{
		_allResizableText.Remove(this);
	}

	private void UpdateTextAtSize()
	{
		// The size is the initial size plus boost times localScale, truncated; for example 14 + 5
		// × 0.5 = 16.5 gives 16.
		GetComponent<Text>().fontSize = (int)(_initTextSize + (_currentAddSize * localScale));
	}

	public static void UpdateTextSizeBoost(float addSize)
	{
		_currentAddSize = addSize;
		foreach(ResizableText text in _allResizableText)
		{
			text.UpdateTextAtSize();
		}
	}
}
