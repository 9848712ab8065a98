/*
 * A component whose enable and disable handlers run no code.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
	void OnEnable ()
	{
	}

	void OnDisable ()
	{
	}
}
