/*
 * Raises OnEvent time seconds after Trigger is called; disabling the component cancels pending
 * calls unless runEventAfterDisable is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventDelayer : MonoBehaviour {

	[Tooltip("Time in seconds to wait for the event to happen.")]
	public float time;

	[Tooltip("If true the event will trigger even if this component is disabled.")]
	public bool runEventAfterDisable;

	public UnityEvent OnEvent;

	#region behaviour code

	public void OnDisable()
	{
		if(!runEventAfterDisable)
			CancelInvoke ();
	}

	public void Trigger()
	{
		// Scheduled by method name, so renaming _Trigger breaks it; each call adds another pending
		// invoke.
		Invoke ("_Trigger", time);
	}

	private void _Trigger()
	{
		OnEvent.SafeInvoke ();
	}

	public void Disable()
	{
		CancelInvoke ();
	}
	#endregion
}
