using UnityEngine;

/// <summary>
/// Player spawn point.
/// </summary>
public class PlayerSpawnPoint : MonoBehaviour {
	
	/// <summary>
	/// Enabling or disabling this component has no side effects.
	/// </summary>
	private void OnEnable()
	{


	}
	private void OnDisable()
	{


	}


}
