// Stand-in for the Unity engine's immediate-mode GUILayout: each label becomes text in `lines`
// (labels between BeginHorizontal and EndHorizontal share one line), for the host to read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal float width;
	}

	public static class GUILayout
	{
		public static List<string> lines = new List<string>();
		private static string _row;

		/// <summary>
		/// A label with a width is padded to it, at ten pixels a character.
		/// </summary>
		public static void Label(string text, params GUILayoutOption[] options)
		{
			foreach(GUILayoutOption option in options) text = text.PadRight((int)(option.width / 10f));
			if(_row == null) lines.Add(text);
			else _row += text;
		}

		public static void BeginHorizontal() { _row = string.Empty; }

		public static void EndHorizontal()
		{
			lines.Add(_row);
			_row = null;
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
	}
}
