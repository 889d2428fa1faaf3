// Stand-in for the NightScript visual-scripting framework: a ScriptChannel groups scripts that can
// be stopped together and keeps one bookmark (a script and an entry point to run later).
using System.Collections.Generic;
using UnityEngine;

namespace VelveZo.NightScript
{
	public class ScriptChannel : ScriptableObject
	{
		private Script _bookmarkScript;
		private string _bookmarkEntry;

		/// <summary>
		/// Stops every live script on this channel except the caller.
		/// </summary>
		public void StopChannel(bool soft, Script caller)
		{
			foreach(Script script in Script.live.ToArray())
			{
				if(script != null && script != caller && script.channel == this) script.Stop(soft);
			}
		}

		public void Bookmark(Script script, string entryPoint)
		{
			_bookmarkScript = script;
			_bookmarkEntry = entryPoint;
			ScriptChannelManager.main.channels.Add(this);
		}

		public void RunBookmark()
		{
			if(HasBookmark()) _bookmarkScript.RunFromEntryPoint(_bookmarkEntry);
		}

		public void ClearBookmark()
		{
			_bookmarkScript = null;
			_bookmarkEntry = null;
			ScriptChannelManager.main.channels.Remove(this);
		}

		public bool HasBookmark() { return _bookmarkScript != null; }

		/// <summary>
		/// Knows the channels holding a bookmark (they register when they set one).
		/// </summary>
		public class ScriptChannelManager
		{
			public static ScriptChannelManager main = new ScriptChannelManager();

			internal HashSet<ScriptChannel> channels = new HashSet<ScriptChannel>();

			public void ClearAllStates()
			{
				foreach(ScriptChannel channel in new List<ScriptChannel>(channels)) channel.ClearBookmark();
			}
		}
	}
}
