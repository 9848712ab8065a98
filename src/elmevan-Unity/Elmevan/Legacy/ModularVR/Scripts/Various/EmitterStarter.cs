/*
 * Pre-runs each assigned legacy particle emitter at start.
 */
using UnityEngine;

public class EmitterStarter : MonoBehaviour {

	public ParticleEmitter[] emitters;

	public float warmupTime = 10; 

	private void Start()
	{
		// Advances emitters one second per pass, and the loop runs ceil(warmupTime) times, so 10
		// gives ten one-second steps.
		for(int i=0; i<warmupTime; i++)
		{
			for(int j=0; j<emitters.Length; j++)
			{
				if(emitters[j] != null)
				{
					emitters[j].Simulate(1);
				}
			}
		}
	}

}
