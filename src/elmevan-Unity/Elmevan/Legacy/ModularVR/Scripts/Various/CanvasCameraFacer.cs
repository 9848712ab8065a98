/*
 * Each LateUpdate, follows the target if one is set and points its forward axis straight away from
 * the main camera.
 */
using UnityEngine;

public class CanvasCameraFacer : MonoBehaviour {

	public Transform target;

	void LateUpdate () {
		if (target != null) {
			transform.position = target.position;
		}
		transform.LookAt (2 * transform.position - Camera.main.transform.position);
	}
}
