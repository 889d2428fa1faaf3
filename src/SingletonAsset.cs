using UnityEngine;

public static class SingletonAsset {
	/// <summary>
	/// Loads the asset named after T from Resources into main the first time it is asked for.
	/// </summary>
	public static T getMain<T>(ref T main) where T : ScriptableObject {
		if(main == null){
			main = Resources.Load<T>(typeof(T).Name);
		}
		return main;
	}
}
