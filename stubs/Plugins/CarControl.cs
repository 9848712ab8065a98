// Stand-in for CarControl of a vehicle physics package that no registry serves: plain physics, no wheels.
// It drives its Rigidbody from the inputs that CarExternalInput hands it.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float airDrag = 2f;
	const float motorAcceleration = 20f;
	const float brakeDeceleration = 12f;
	const float steerSpeed = 60f;

	[HideInInspector] public float steerInput, motorInput, brakeInput;

	Rigidbody body;

	void Awake()
	{
		body = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		float speed = transform.InverseTransformDirection(body.velocity).z;
		speed += motorInput * motorAcceleration * dt;
		float brake = brakeInput * brakeDeceleration * dt;
		speed = Mathf.Abs(speed) <= brake ? 0f : speed - Mathf.Sign(speed) * brake;
		speed -= speed * airDrag * dt;
		if (speed != 0f)
		{
			transform.Rotate(0f, steerInput * steerSpeed * dt * Mathf.Sign(speed), 0f);
		}
		body.velocity = transform.forward * speed;
	}
}
