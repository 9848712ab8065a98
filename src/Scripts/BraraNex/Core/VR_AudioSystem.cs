/*
 * Plays effects through soundSource and keeps musicSource at the music volume; both volumes are
 * clamped to 0..1, saved to PlayerPrefs on each set and read back in Awake, defaulting to 1.
 */
using UnityEngine;

public class VR_AudioSystem:MonoBehaviour{

	public AudioSource soundSource;
	public AudioSource musicSource;

	const string soundPref = "SoundSfxVolume";
	const string musicPref = "SoundMusicVolume";

	private float soundVolume = 1f;
	private float musicVolume = 1f;
	private AudioClip nullClip;

	/// <summary>
	/// A silent clip, for sounds that are not set
	/// </summary>
	public AudioClip NullClip{
		get{
			// A one-sample clip made on first use; Play skips it, so it never sounds.
			if(nullClip == null) nullClip = AudioClip.Create("NullClip", 1, 1, 44100, false);
			return nullClip;
		}
	}

	public float SoundVolume{
		get{ return soundVolume; }
		set{
			soundVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat(soundPref, soundVolume);
		}
	}

	public float MusicVolume{
		get{ return musicVolume; }
		set{
			musicVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat(musicPref, musicVolume);
			if(musicSource != null) musicSource.volume = musicVolume;
		}
	}

	void Awake(){
		soundVolume = PlayerPrefs.GetFloat(soundPref, 1f);
		musicVolume = PlayerPrefs.GetFloat(musicPref, 1f);
		if(musicSource != null) musicSource.volume = musicVolume;
	}

	public void Play(AudioClip clip){
		// Compares with the field, not the property, so no clip is created here.
		if(clip == null || clip == nullClip) return;
		soundSource.PlayOneShot(clip, soundVolume);
	}

	/// <summary>
	/// Plays the clip at the position of the object
	/// </summary>
	public void Play(AudioClip clip, GameObject source){
		// The positional play is skipped while soundSource is inactive or disabled, though the
		// clip does not play through it.
		if(clip == null || clip == nullClip || !soundSource.isActiveAndEnabled) return;
		AudioSource.PlayClipAtPoint(clip, source.transform.position, soundVolume);
	}

	public void Play(VR_SoundSet set){
		// An empty set gives null, which Play ignores.
		if(set != null) Play(set.RandomClip());
	}

	public void Play(VR_SoundSet set, GameObject source){
		if(set != null) Play(set.RandomClip(), source);
	}
}

/// <summary>
/// A set of clips, one of which is played at random
/// </summary>
[System.Serializable]
public class VR_SoundSet{
	public AudioClip[] clips;

	public AudioClip RandomClip(){
		if(clips == null || clips.Length == 0) return null;
		// Random.Range with ints excludes the maximum, giving 0 to Length - 1; with one clip,
		// always 0.
		return clips[Random.Range(0, clips.Length)];
	}
}
