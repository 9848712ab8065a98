using UnityEngine;

/// <summary>
/// The Petrol station trigger script.
/// </summary>
public class PetrolStationTrigger : MonoBehaviour {



	/// <summary>
	/// Safety trigger against player.
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerEnter(Collider col)
	{
		// Matching uses the tag of the attached rigidbody, so any collider under the player's body
		// counts. Colliders without a rigidbody are ignored.
		if(col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
		{		
			VR_GameSystem.Inst.Gui.PetrolButton.SetActive(true);
			
		}
	}

	/// <summary>
	/// Safety trigger against player.
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerExit(Collider col)
	{
		if(col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
		{		
			// Leaving the trigger hides the petrol button again, using the same player check as
			// entering.
			VR_GameSystem.Inst.Gui.PetrolButton.SetActive(false);
		}
	}
}
