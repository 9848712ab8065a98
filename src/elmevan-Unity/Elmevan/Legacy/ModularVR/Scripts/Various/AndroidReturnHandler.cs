/*
 * Fires OnReturn on the Escape key, which Unity reports for the Android back button, or when
 * Return is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class AndroidReturnHandler : MonoBehaviour {

	public UnityEvent OnReturn;

	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnReturn.SafeInvoke();
		}
	}

	public void Return()
	{
		OnReturn.SafeInvoke();
	}
}
