// Stand-in for the Unity engine's PlayerPrefs: integers kept in a file under
// Application.persistentDataPath, so they outlive a run as on a phone.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static string path { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, int> Read()
		{
			if(!File.Exists(path)) return new Dictionary<string, int>();
			return JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(path));
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(prefs));
		}
	}
}
