/*
 * Keeps this GameObject alive across scene loads from Awake onward.
 */
using UnityEngine;

public class AntiDestroyOnLoad : MonoBehaviour {

	void Awake()
	{
		DontDestroyOnLoad (transform.gameObject);
	}

}
