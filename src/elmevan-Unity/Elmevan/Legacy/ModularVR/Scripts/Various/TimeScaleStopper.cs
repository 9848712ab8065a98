/*
 * Pauses game time while enabled, saving the previous time scale and restoring it on disable.
 */
using UnityEngine;

public class TimeScaleStopper : MonoBehaviour {

	public float startTimescale;

	void OnEnable()
	{
		startTimescale = Time.timeScale;
		Time.timeScale = 0f;
	}

	void OnDisable()
	{
		Time.timeScale = startTimescale;
	}

}
