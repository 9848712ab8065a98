/*
 * Destroys its GameObject time seconds after each enable when destroyAfterTime is set, or whenever
 * DestroyObject is called.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour {

	public bool destroyAfterTime;
	public float time = 1;


	public void OnEnable()
	{
		if(destroyAfterTime)
		{
			Invoke ("DestroyObject", time);
		}
	}

	public void DestroyObject()
	{
		Destroy (gameObject);
	}

}
