/*
 * Registers this object's camera as the system's main camera when it starts.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class MainCameraSetter : MonoBehaviour {

	void Start()
	{
		VR_GameSystem.Inst.MainCamera = camera;
	}

}
