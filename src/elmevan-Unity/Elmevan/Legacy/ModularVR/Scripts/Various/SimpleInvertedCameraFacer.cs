/*
 * Each frame turns the object's forward axis directly away from the main camera.
 */
using UnityEngine;

public class SimpleInvertedCameraFacer : MonoBehaviour {

	void Update () {
		transform.LookAt (2 * transform.position - Camera.main.transform.position);
	}
}
