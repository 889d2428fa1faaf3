// Stand-in for the MPMP video player plug-in (namespace monoflow), as StoryBoard uses it: a movie
// loads until the next frame, then plays until stopped.
using UnityEngine;

namespace monoflow
{
	public class MPMP : MonoBehaviour
	{
		private bool _loading;
		private bool _playing;

		public void Load()
		{
			_loading = true;
			_playing = false;
		}

		public bool IsLoading() { return _loading; }

		public void Play() { _playing = true; }

		public bool IsPlaying() { return _playing; }

		public void Stop()
		{
			_loading = false;
			_playing = false;
		}

		void Update() { _loading = false; }
	}
}
