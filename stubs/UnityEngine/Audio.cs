// A stand-in of the Unity engine: audio. No device: each clip played is printed as "[sound] <clip name>".
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		[System.NonSerialized] bool playing;

		/// <summary>
		/// Stays true after Play until Stop in this stub, unlike Unity, where it turns false when
		/// the clip ends.
		/// </summary>
		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			playing = clip != null;
			Played(clip, volume);
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (isActiveAndEnabled) Played(clip, volume * volumeScale); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Played(clip, volume); }

		static void Played(AudioClip clip, float volume)
		{
			if (clip != null) StandInHost.Print("[sound] " + clip.name);
		}
	}
}
