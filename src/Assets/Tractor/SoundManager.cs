/*
 * Central bank of game sounds, each played through SoundControl except the camera-move sources.
 * Groups with several clips pick one at random on each call. The walk and camera-move players
 * search for a clip that is not already sounding so steps can overlap. Menu sounds are chosen by a
 * numeric id.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public SoundControl[] Wrench;
	public SoundControl[] ScrewedOff;
	public SoundControl[] ElementTakeOff;
	public SoundControl[] TakeOff;
	public SoundControl Menuclick;
	public SoundControl MenuCancel;
	public SoundControl MenuError;
	public SoundControl MenuBuy;
	public SoundControl MenuCancelBuy;
	public SoundControl PodnosnikUp;
	public SoundControl PodnosnikDown;
	public SoundControl[] PlaywerBetonWalk;
	public AudioSource[] PlaywerCameraMove;
	public SoundControl[] OrderDesk;
	public SoundControl RadioOn;
	public SoundControl RadioOff;
	public SoundControl Podpis;
	public SoundControl WylanieOlejuZbiornik;
	public SoundControl WylanieOlejuPodloga;
	public SoundControl SrobaZebrana;

	public void PlayWrench(){
		// The integer Random.Range excludes its upper bound, so the index is always within the
		// array when it is not empty.
		Wrench[Random.Range(0,Wrench.Length)].Play();
	}
	public void PlauScrewedOff(){
		ScrewedOff[Random.Range(0,ScrewedOff.Length)].Play();
	}
	public void PlayElementTakeOff(){
		ElementTakeOff[Random.Range(0,ElementTakeOff.Length)].Play();
	}
	public void PlayTakeOff(){
		TakeOff[Random.Range(0,TakeOff.Length)].Play();
	}
	public void PlayPodnosnikUp(){
		PodnosnikUp.Play();
	}
	public void PlayPodnosnikDown(){
		PodnosnikDown.Play();
		// Playback is started once unconditionally. It is started a second time only if the source
		// is still not playing afterwards.
		if(!PodnosnikDown.audio.isPlaying){
			PodnosnikDown.Play();
		}
	}

	public void PlayMenu(int id = 0){
		// Ids 0 to 4 map to click, cancel, error, buy and cancel-buy. Any other id plays nothing.
		switch(id){
		case 0:
			Menuclick.Play();
			break;
		case 1:
			MenuCancel.Play();
			break;
		case 2:
			MenuError.Play();
			break;
		case 3:
			MenuBuy.Play();
			break;
		case 4:
			MenuCancelBuy.Play();
			break;
		}
	}
	public void PlayPlayerWalkBeton(float volume){
		// Makes up to 20 random picks looking for an idle clip. If every pick is busy, the last
		// pick is restarted anyway.
		int tries = 20;
		int i = Random.Range(0,PlaywerBetonWalk.Length);
		for(;tries>0;tries--){
			i = Random.Range(0,PlaywerBetonWalk.Length);
			if(!PlaywerBetonWalk[i].audio.isPlaying){
				break;
			}
		}

		// The 0 to 1 input maps to a base volume between 0 and 0.6, so 0.5 gives 0.3. That value
		// then goes through SoundControl's cutoff and volume preferences.
		PlaywerBetonWalk[i].Play(Mathf.Lerp(0.0f,0.6f,volume));
	}

	public void PlayPlayerCameraMove(float volume){
		int tries = 20;
		int i = Random.Range(0,PlaywerCameraMove.Length);
		for(;tries>0;tries--){
			i = Random.Range(0,PlaywerCameraMove.Length);
			if(!PlaywerCameraMove[i].isPlaying){
				break;
			}
		}
		
		// This writes the AudioSource directly, so only the low end is scaled by the preferences.
		// With both preferences at 1, an input of 0.5 gives a volume of 1.0.
		PlaywerCameraMove[i].volume = Mathf.Lerp(0.8f*PlayerPrefs.GetFloat("SoundAllVolume",1.0f)*PlayerPrefs.GetFloat("SoundSfxVolume",1.0f),1.2f,volume);
		PlaywerCameraMove[i].Play();
	}
	
	public void PlayOrderDesk(int i = 0){
		// The index is used unchecked, so it must be within OrderDesk.
		OrderDesk[i].Play();
	}
	public void PlayRadioOn(){
		RadioOn.Play();
	}
	public void PlayRadioOff(){
		// Stops the on sound first so the two radio sounds never overlap.
		RadioOn.Stop();
		RadioOff.Play();
	}
	public void PlayWylejOlejZbiornik(){
		WylanieOlejuZbiornik.Play();
	}
	public void PlayWylejOlejPodloga(){
		WylanieOlejuPodloga.Play();
	}
}
