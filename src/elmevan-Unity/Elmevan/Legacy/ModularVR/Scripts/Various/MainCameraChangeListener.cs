/*
 * Relays the global main-camera change event to the OnCameraChange event assigned in the
 * inspector. It subscribes in OnEnable and unsubscribes in OnDisable, so events arrive only while
 * the component is enabled.
 */
using VR.Events;
using UnityEngine;


public class MainCameraChangeListener : MonoBehaviour {

	public CameraEvent OnCameraChange;

	private VR_GameSystem gs;

	private void OnEnable()
	{
		if(gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		gs.Events.OnMainCameraChange.AddListener (OnMainCameraChange);

	}

	private void OnDisable()
	{
		if(gs != null)
		{
			VR_GameSystem.Inst.Events.OnMainCameraChange.RemoveListener (OnMainCameraChange);
		}
	}

	public void OnMainCameraChange(Camera cam)
	{
		if(OnCameraChange != null)
			OnCameraChange.Invoke (cam);
	}
}
