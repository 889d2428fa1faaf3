// Stand-in for the NightScript visual-scripting framework: the global variables scripts read and
// write (flags, integers, floats, strings), kept as JSON in the game's save.
using System.Collections.Generic;
using System.Text.Json;

namespace VelveZo.NightScript
{
	public class GlobalVariableManager
	{
		public static GlobalVariableManager main = new GlobalVariableManager();

		private Variables _vars = new Variables();

		public bool GetFlag(string key) { return Get(_vars.flags, key, false); }
		public void SetFlag(string key, bool value) { _vars.flags[key] = value; }

		public int GetInt(string key) { return Get(_vars.ints, key, 0); }
		public void SetInt(string key, int value) { _vars.ints[key] = value; }

		public float GetFloat(string key) { return Get(_vars.floats, key, 0f); }
		public void SetFloat(string key, float value) { _vars.floats[key] = value; }

		public string GetString(string key) { return Get(_vars.strings, key, string.Empty); }
		public void SetString(string key, string value) { _vars.strings[key] = value; }

		public string ToJson() { return JsonSerializer.Serialize(_vars); }

		/// <summary>
		/// Replaces every variable with those in the JSON; "{}" leaves none.
		/// </summary>
		public void LoadJson(string json) { _vars = JsonSerializer.Deserialize<Variables>(json) ?? new Variables(); }

		private static T Get<T>(Dictionary<string, T> values, string key, T missing)
		{
			T value;
			return values.TryGetValue(key, out value) ? value : missing;
		}

		private class Variables
		{
			public Dictionary<string, bool> flags { get; set; } = new Dictionary<string, bool>();
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
	}
}
