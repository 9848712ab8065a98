// Stand-in for CarExternalInput of a vehicle physics package that no registry serves: it hands the inputs
// it is given to the vehicle's CarControl.
using UnityEngine;

public class CarExternalInput : MonoBehaviour
{
	public CarControl car;

	void Awake()
	{
		if (car == null) car = GetComponent<CarControl>();
	}

	public void Steer(float value) { car.steerInput = Mathf.Clamp(value, -1f, 1f); }
	public void Motor(float value) { car.motorInput = Mathf.Clamp(value, -1f, 1f); }
	public void Brake(float value) { car.brakeInput = Mathf.Clamp01(value); }
}
