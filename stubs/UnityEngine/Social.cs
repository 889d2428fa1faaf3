// Stand-in for the Unity engine's Social API, a sign-in service: the local user always signs in and
// the reported achievement progress is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class LocalUser
	{
		public bool authenticated;
	}

	public class SocialPlatform
	{
		public Dictionary<string, double> progress = new Dictionary<string, double>();

		public void Authenticate(LocalUser user, Action<bool> callback)
		{
			user.authenticated = true;
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			this.progress[achievementID] = progress;
			callback(true);
		}
	}

	public static class Social
	{
		public static SocialPlatform Active = new SocialPlatform();
		public static LocalUser localUser = new LocalUser();
	}
}
