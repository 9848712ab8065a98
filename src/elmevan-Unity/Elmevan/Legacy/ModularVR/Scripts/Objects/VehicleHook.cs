/*
 * A component with no behaviour beyond an empty parameterless constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using VR.Events;

public class VehicleHook : MonoBehaviour {

	public VehicleHook()
	{

	}

}
