/*
 * Invokes OnEnableEvent every time this component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class Initializer : MonoBehaviour {


	public UnityEvent OnEnableEvent;

	private void OnEnable() {
		OnEnableEvent.SafeInvoke ();
	}
}
