/*
 * Wraps the AudioSource for one sound and keeps its own base volume. The effective volume is the
 * base scaled by the master volume and by either the music or the sound-effect preference. Both
 * default to 1 when unset.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour {
	private float volume;
	public bool Music;
	// Use this for initialization
	void Awake(){
		volume = audio.volume;
		UpdateVolume();
	}

	/// <summary>
	/// A negative argument keeps the current base volume. Any base below 0.05 becomes silent.
	/// </summary>
	public void Play(float newVolume = -1){
		if(newVolume>=0){
			volume=newVolume;
		}
		if(volume<0.05){
			volume=0;
		}
		UpdateVolume();

		audio.Play();
	}
	/// <summary>
	/// Like Play without starting playback. With no argument it just reapplies the current
	/// preferences.
	/// </summary>
	public void Volume(float newVolume = -1){
		if(newVolume>=0){
			volume=newVolume;
			if(volume<0.05){
				volume=0;
			}
		}
		UpdateVolume();
	}
	public void Stop(){
		audio.Stop();
	}
	void UpdateVolume(){
		if(Music){
			// Example: base 0.5, SoundAllVolume 0.8 and SoundMusicVolume 1 give 0.4.
			audio.volume = volume*PlayerPrefs.GetFloat("SoundAllVolume",1.0f)*PlayerPrefs.GetFloat("SoundMusicVolume",1.0f);
		}else{
			audio.volume = volume*PlayerPrefs.GetFloat("SoundAllVolume",1.0f)*PlayerPrefs.GetFloat("SoundSfxVolume",1.0f);
		}
	}
}
