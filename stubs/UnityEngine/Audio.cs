// Stand-in for the Unity engine (plays nothing): audio sources, clips and mixers as plain value holders.
namespace UnityEngine
{
	public enum AudioRolloffMode { Linear = 1 }

	public class AudioClip : Object { public float length { get; set; } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float pitch { get; set; } = 1f;
		public float spatialBlend { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
		public void PlayOneShot(AudioClip clip) { }
		/// <summary>
		/// Stays set until Stop; Unity clears it when playback ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour { }
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		/// <summary>
		/// Always true; Unity returns false for unknown names.
		/// </summary>
		public bool SetFloat(string name, float value) { return true; }
	}
	public class AudioMixerGroup : Object { }
	public class AudioMixerSnapshot : Object { public void TransitionTo(float timeToReach) { } }
}
