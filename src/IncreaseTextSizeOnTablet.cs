using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Requires a GridLayoutGroup but reads a Text from the same object, so both must be present.
/// </summary>
[RequireComponent(typeof(GridLayoutGroup))]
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
