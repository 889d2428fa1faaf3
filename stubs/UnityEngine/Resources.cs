// Stand-in for the Unity engine's Resources and ScriptableObject. Prefabs are engine assets: the host
// registers them with Resources.Add. A ScriptableObject that is not registered is read from
// Resources/<path>.json beside the program (data shipped with the game).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	public static class Resources
	{
		private static Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		/// <summary>
		/// Registers an asset under a path; a GameObject leaves the scene and becomes a prefab.
		/// </summary>
		public static void Add(string path, Object asset)
		{
			_assets[path] = asset;
			GameObject go = asset as GameObject;
			if(go != null) MakeAsset(go);
		}

		private static void MakeAsset(GameObject go)
		{
			go.inScene = false;
			PlayerLoop.objects.Remove(go);
			PlayerLoop.Refresh(go);
			foreach(Transform child in go.transform) MakeAsset(child.gameObject);
		}

		internal static void Clear() { _assets.Clear(); }

		public static Object Load(string path) { return Load<Object>(path); }

		public static T Load<T>(string path) where T : Object
		{
			Object asset;
			if(_assets.TryGetValue(path, out asset)) return asset as T;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if(!typeof(ScriptableObject).IsAssignableFrom(typeof(T)) || !File.Exists(file)) return null;
			ScriptableObject data = ScriptableObject.CreateInstance(typeof(T));
			data.name = Path.GetFileName(path);
			JsonUtility.FromJsonOverwrite(File.ReadAllText(file), data);
			return (T)(Object)data;
		}

		public static T[] LoadAll<T>(string folder) where T : Object
		{
			var found = new List<T>();
			foreach(var pair in _assets)
			{
				if(pair.Key.StartsWith(folder + "/") && pair.Value is T) found.Add((T)pair.Value);
			}
			return found.ToArray();
		}
	}
}
