/*
 * Invokes TriggerEvents every time this component is enabled, including the first time.
 */
using UnityEngine;
using UnityEngine.Events;

public class AutomaticTrigger : MonoBehaviour {

	public UnityEvent TriggerEvents;

	public void OnEnable()
	{
		TriggerEvents.SafeInvoke();
	}

}
