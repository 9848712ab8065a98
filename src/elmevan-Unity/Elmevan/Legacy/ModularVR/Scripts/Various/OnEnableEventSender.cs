/*
 * Raises OnEnableEvent and OnDisableEvent whenever this component is enabled or disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnableEventSender : MonoBehaviour {
	public UnityEvent OnEnableEvent;
	public UnityEvent OnDisableEvent;


	private void OnEnable() {
		OnEnableEvent.SafeInvoke ();
	}
	
	private void OnDisable() {
		OnDisableEvent.SafeInvoke ();
	}
}
