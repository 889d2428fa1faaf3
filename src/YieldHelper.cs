using UnityEngine;
using System.Collections;

/// <summary>
/// Runs coroutines for static code on a helper object made when first needed.
/// </summary>
public class YieldHelper : MonoBehaviour {
	private static YieldHelper _helper;

	public static new Coroutine StartCoroutine(IEnumerator routine){
		if(_helper == null){
			_helper = new GameObject("YieldHelper").AddComponent<YieldHelper>();
		}
		return ((MonoBehaviour)_helper).StartCoroutine(routine);
	}
}
