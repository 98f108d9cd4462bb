// Stand-in for Unity's audio: AudioSource and AudioClip keep their values, AudioMixerSnapshot records the last transition; nothing plays.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		public bool isPlaying;
		public AudioClip Host_LastOneShot;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Host_LastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Host_LastOneShot = clip; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerSnapshot : Object
	{
		public static AudioMixerSnapshot Host_Current;

		public void TransitionTo(float timeToReach) { Host_Current = this; }
	}
}
