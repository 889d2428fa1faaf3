/*
 * On start, when FlipperGameManager reports a tablet, grows the GridLayoutGroup's cell width and
 * height by sizeIncrease, 20 by default.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class IncreaseGridSizeOnTablet : MonoBehaviour 
{
	public int sizeIncrease = 20;

	void Start()
	{
		if(FlipperGameManager.IsTablet())
		{
			GetComponent<GridLayoutGroup>().cellSize += new Vector2(sizeIncrease, sizeIncrease);
		}
	}
}
