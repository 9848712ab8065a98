/*
 * Plays the sound through the system audio each time this component is enabled.
 */
using VR;
using UnityEngine;

public class OnEnableSoundPlayer : MonoBehaviour {

	public AudioClip sound;

	private void OnEnable()
	{
		VR_GameSystem.Inst.Audio.Play (sound);
	}
}
