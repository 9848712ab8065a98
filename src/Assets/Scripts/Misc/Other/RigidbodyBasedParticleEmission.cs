/*
 * Drives a particle emission rate from a rigidbody's speed once Enable has been called; Disable
 * sets the rate to zero.
 */
using UnityEngine;

public class RigidbodyBasedParticleEmission : MonoBehaviour 
{
	public Rigidbody targetRigidbody;
	public ParticleSystem targetParticleSystem;

	// min/maxEmission on emission rate param
	public float minEmission;
	public float maxEmission;

	public float maxSpeed = 10;

	private bool enabled = false;

	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		if(enabled)
		{
			enabled = false;
			targetParticleSystem.emissionRate = 0.0f;
		}
	}


	public void Update () 
	{
		if(enabled)
		{
			if(targetRigidbody == null)
			{
				return;
			}

			if(targetParticleSystem == null)
			{
				return;
			}

			// Linear map: with maxSpeed 10, speed 5, min 2 and max 12, the ratio 0.5 gives a rate
			// of 7. Speeds above maxSpeed cap at max.
			float speedUnitRatio = Mathf.Clamp(targetRigidbody.velocity.magnitude / maxSpeed, 0.0f, 1.0f);
			targetParticleSystem.emissionRate = minEmission + (maxEmission - minEmission) *speedUnitRatio;
		}
	}
}
