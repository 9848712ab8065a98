using UnityEngine;

public class WylaczAudioSystem : MonoBehaviour {
	public GameObject audioSystem;
	// Use this for initialization
	void Start () {
	
	}

	void Awake(){
	}
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Changes only the active state of the assigned audio object.
	/// </summary>
	public void wylaczAudio(){
		audioSystem.SetActive (false);
	}
	
	public void wlaczAudio(){
		audioSystem.SetActive (true);
		
	}
}
