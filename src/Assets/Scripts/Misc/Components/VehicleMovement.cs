/*
 * Turns joystick axes into steering, throttle and brake commands for a CarExternalInput every
 * physics step while fuel lasts, burning fuel in proportion to forward speed. While enabled it
 * registers its vehicle as the game system's player, and on disable it clears that only if no
 * other vehicle has taken over. SetTargetSpeedRatio and SetPreciseMode tune CarControl air drag
 * from the drag captured at first enable.
 */
using UnityEngine;

public class VehicleMovement : MonoBehaviour, IJoystickControllable 
{
	public CarExternalInput externalInput;
	public CarControl carControl;

	public Vehicle vehicle;
	public Rigidbody vehicleBody;

	public ParticleSystem smokeParticleSystem;
	public float maxEmmisionRate = 5.0f;

	private Vector3 speed;

	private float xMovement;
	private float yMovement;
	private float xWheelMovement;

	public float backwardsInputScale = 0.8f;

	private float targetSpeedRatio = 1.0f;
	private bool preciseMode = false;
	private float defaultAirDrag;

	private bool initialized = false;
	
	public Vector3 Speed
	{
		get
		{
			return speed;
		}
		private set
		{
			speed = value;
		}
	}


	public float fuelBurnRatio = 0.5f;

	private float maxFuel = 99;
	private float fuelLeft = 99;
	

	private VR_GameSystem gs;

	public float Fuel
	{
		get
		{
			return fuelLeft;
		}
		set
		{
			fuelLeft = value;
		}
	}
	
	
	public float MaxFuel
	{
		get
		{
			return maxFuel;
		}
		private set
		{
			maxFuel = value;
		}
	}


	/// <summary>
	/// Captures the unmodified air drag once, guarded by initialized, so later enables don't record
	/// a drag already changed by SetTargetSpeedRatio.
	/// </summary>
	void Init()
	{
		if(carControl != null)
		{
			defaultAirDrag = carControl.airDrag;
		}
		initialized = true;
	}
	
	void OnEnable()
	{
		if(!initialized)
		{
			Init ();
		}

		if (gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		gs.Player = vehicle;
	}

	void OnDisable()
	{
		if(gs != null && gs.Player == vehicle)
		{
			gs.Player = null;
		}
	}

	void FixedUpdate ()
	{
		// Velocity is taken in the vehicle's local space, so z is forward speed.
		speed = transform.InverseTransformDirection(vehicleBody.velocity);

		if (fuelLeft > 0)
		{
			// With ratio 0.5 at 10 units/s and a 0.02 s step, 0.1 fuel is burned. Fuel can dip
			// below zero on the last step, after which input stops.
			fuelLeft -= fuelBurnRatio * Mathf.Abs(speed.z) * Time.fixedDeltaTime;

			if(smokeParticleSystem != null)
			{
				smokeParticleSystem.emissionRate = maxEmmisionRate * Mathf.Abs (yMovement);
			}

			externalInput.Steer(xMovement);

			if(yMovement > 0.1f)
			{
                // Pushing forward while rolling backward applies full brake together with the
                // motor; the negative-input branch below mirrors this.
                if(Speed.z < 0.0f)
                {
					externalInput.Brake(1.0f);
				}
				else
				{
					externalInput.Brake(0.0f);
				}


                externalInput.Motor(yMovement);
			}
			else if(yMovement < -0.1f)
			{
                if(Speed.z > 0.0f)
                {
					externalInput.Brake(1.0f);
				}
				else
				{
					externalInput.Brake(0.0f);
				}
				
				
                externalInput.Motor(yMovement);
			}
			else
			{
				// Inside the ±0.1 dead zone the car holds still with full brake and no motor.
				externalInput.Motor(0);
				externalInput.Brake (1.0f);
			}
		}
		else
		{
			if(smokeParticleSystem != null)
			{
				smokeParticleSystem.emissionRate = 0.0f;
			}

			externalInput.Brake(1);
			externalInput.Steer(0);
			externalInput.Motor(0);
		}
	}

	public void SetTargetSpeedRatio(float value)
	{
		targetSpeedRatio = Mathf.Clamp(value, 0.0f, 1.0f);

		if(preciseMode)
		{
			// Air drag is defaultAirDrag raised to 2 minus the ratio, or 2.5 minus it in precise
			// mode. With default drag 2: ratio 1 gives 2, ratio 0 gives 4, and precise ratio 1
			// gives about 2.83.
			carControl.airDrag = Mathf.Pow (defaultAirDrag, 2.5f - targetSpeedRatio);
		}
		else
		{
			carControl.airDrag = Mathf.Pow (defaultAirDrag, 2f - targetSpeedRatio);
		}
	}

	public void SetPreciseMode(bool value)
	{
		if(carControl == null)
		{
			Debug.LogWarning("[VehicleMovement] Tried to set the precise mode when CarControl is null!");
			return;
		}
		// Reapplies the stored ratio so drag switches exponent at once.
		if(value != preciseMode)
		{
			preciseMode = value;
			SetTargetSpeedRatio(targetSpeedRatio);
		}
	}

	public void Control(JoystickState state)
	{
		xMovement = state.x;
		yMovement = state.y;
	}

	public void OnCollisionEnter (Collision col)
	{
		
	} 
	
	public void OnJoystickUp()
	{

	}

	public void OnJoystickDown()
	{
		
	}
}
