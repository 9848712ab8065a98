/*
 * Declares only a private ReloadColliders method whose body is empty.
 */
using UnityEngine;

public class CollidersRenderer : MonoBehaviour {

	private void ReloadColliders()
	{
	}

}
