using UnityEngine;

/// <summary>
/// Shop center trigger script. Enables the shop center GUI.
/// </summary>
public class ShopCenterTrigger : MonoBehaviour
{



	/// <summary>
	/// Checks if player had triggered ShopCenter
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerEnter(Collider col)
	{
		// Matching uses the tag of the attached rigidbody, so any collider under the player's body
		// counts. Colliders without a rigidbody are ignored.
		if(col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
		{		
			VR_GameSystem.Inst.Gui.ShopButton.SetActive(true);
			
		}
	}

	/// <summary>
	/// Checks if player had left ShopCenter
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerExit(Collider col)
	{
		if(col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
		{		
			// Leaving the trigger hides the shop button again. ShopCenter toggles the same button.
			VR_GameSystem.Inst.Gui.ShopButton.SetActive(false);
		}
	}
}
