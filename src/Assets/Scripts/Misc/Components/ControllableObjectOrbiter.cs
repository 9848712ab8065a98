/*
 * Rotates the object by joystick input and, when the stick is released, eases its local angles
 * back toward a rest pose shifted by angleOffset. Control stores the latest axes. OnJoystickDown
 * and OnJoystickUp switch between steering and returning, and LateUpdate applies whichever mode is
 * active.
 */
using UnityEngine;

public class ControllableObjectOrbiter : MonoBehaviour, IJoystickControllable
{
	[SerializeField]
	private Vector3 angleOffset;
	public Vector3 AngleOffset
	{
		get
		{
			return angleOffset;
		}
		set
		{
			angleOffset = value;
		}
	}

	private float xMovement;

	public float angleSpeed = 10.0f;
	private float yMovement;

	public float minXAngle;
	public float maxXAngle;

	// Return values
	public float xAngleReturnSpeed = 4.0f;
	public float yAngleReturnSpeed = 5.0f;

	private Vector3 targetAng;

	// used to tell if the object should return to default position
	private bool returning;
	private Quaternion start;


	public void Start()
	{
		// Starts in returning mode so the object settles to its rest pose before any input
		// arrives.
		returning = true;

		targetAng.y = 0;
	}

	public void LateUpdate()
	{
		if(returning)
		{
			Vector3 angles = transform.localEulerAngles;

			// ANGLE Y INTERPOLATION
			float targetY = targetAng.y + angleOffset.y;
			float angDiffY = targetY- angles.y;
			float angDiffY360 = angDiffY + 360;
			
			// Picks the shorter way around by also trying the difference plus 360: with target 10
			// and current 350, the raw -340 becomes 20.
			if(Mathf.Abs(angDiffY) > Mathf.Abs(angDiffY360))
			{
				angDiffY = angDiffY360;
			}
			
			// Outside a band of yAngleReturnSpeed degrees, Y turns at a fixed rate; inside the
			// band, the step shrinks with the remaining gap.
			if(angDiffY > yAngleReturnSpeed)
			{
				angles.y += yAngleReturnSpeed * Time.deltaTime;
			}
			else if(angDiffY < -yAngleReturnSpeed)
			{
				angles.y -= yAngleReturnSpeed * Time.deltaTime;
			}
			else
			{
				angles.y += angDiffY * Time.deltaTime;;
			}


			// ANGLE X INTERPOLATION

			float targetX = targetAng.x + angleOffset.x;
			float angDiffX = targetX- angles.x;
			float angDiffX360 = angDiffX + 360;
			
			if(Mathf.Abs(angDiffX) > Mathf.Abs(angDiffX360))
			{
				angDiffX = angDiffX360;
			}
			
			angles.x += angDiffX * xAngleReturnSpeed * Time.deltaTime;

			transform.localEulerAngles = angles;
		}
		else
		{
			Vector3 angles = transform.localEulerAngles;
			// The offset is removed before input and clamping so minXAngle and maxXAngle bound the
			// angle relative to the rest offset, and it is added back afterwards.
			angles.x -= angleOffset.x;

			angles.x += yMovement * angleSpeed * Time.deltaTime;
			angles.y += -xMovement * angleSpeed * Time.deltaTime;

			angles.x = Mathf.Min(maxXAngle, angles.x);
			angles.x = Mathf.Max(minXAngle, angles.x);
			angles.x += angleOffset.x;


			transform.localEulerAngles = angles;
		}
	}

	public void Control(JoystickState state)
	{
		xMovement = state.x;
		// The vertical axis is inverted, so pushing up lowers the X angle.
		yMovement = -state.y;
		
	}
	
	public void OnJoystickUp()
	{
		returning = true;
	}
	
	public void OnJoystickDown()
	{
		returning = false;
	}
}
