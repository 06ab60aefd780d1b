// Stand-in for Unity 4's AudioSource/AudioClip, state only, nothing is heard.
namespace UnityEngine
{
	// A sound asset; here only its name.
	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		// Not Unity API: the clip last started by Play or PlayOneShot, for tests.
		public AudioClip lastClipPlayed { get; private set; }

		public void Play()
		{
			// With no clip there is nothing to play
			isPlaying = clip != null;
			if (isPlaying)
			{
				lastClipPlayed = clip;
			}
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null)
			{
				Debug.LogError("PlayOneShot was called with a null AudioClip.");
				return;
			}
			lastClipPlayed = clip;
		}
	}
}
