/*
 * Copies the target's position plus a fixed world offset every frame, leaving rotation alone.
 */
using UnityEngine;

public class SimpleFollower : MonoBehaviour {

	public Transform target;

	public Vector3 posOffset;

	void Update () {
		transform.position = target.position + posOffset;
	}
}
