// Stand-in for the Unity engine's audio: an AudioSource plays its clip for the clip's length (or
// until stopped, when looping), a one-shot plays alongside; mixer groups and snapshots are kept.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		public float spatialBlend = 1f;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public AudioClip lastOneShot;
		private bool _playing;
		private float _oneShotEnd = -1f;

		public bool isPlaying { get { return _playing || Time.time < _oneShotEnd; } }

		public void Play()
		{
			_playing = true;
			time = 0f;
		}

		public void Stop()
		{
			_playing = false;
			_oneShotEnd = -1f;
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
			_oneShotEnd = Time.time + clip.length;
		}

		private void Update()
		{
			if(!_playing || clip == null) return;
			time += Time.deltaTime * pitch;
			if(time < clip.length) return;
			if(loop) time -= clip.length;
			else _playing = false;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }

	public class AudioMixerSnapshot : Object
	{
		public static AudioMixerSnapshot current;
		public float transitionTime;

		public void TransitionTo(float timeToReach)
		{
			current = this;
			transitionTime = timeToReach;
		}
	}
}
