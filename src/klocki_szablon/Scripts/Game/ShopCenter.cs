using UnityEngine;

/// <summary>
/// Shop center script.
/// </summary>
public class ShopCenter : MonoBehaviour {


	/// <summary>
	/// Safety trigger against player.
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerEnter(Collider col)
	{
		// Compares the collider's own tag, unlike the trigger scripts. A player collider that
		// lacks the tag itself does not match.
		if(col.CompareTag(GameObjectTags.Player))
		{
			VR_GameSystem.Inst.Gui.ShopButton.SetActive(true);
		}
	}


	/// <summary>
	/// Safety trigger against player.
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerExit(Collider col)
	{
		
		// Same tag check as on enter, so the button hides only for colliders that showed it.
		if(col.CompareTag(GameObjectTags.Player))
		{
			VR_GameSystem.Inst.Gui.ShopButton.SetActive(false);
		}
	}
}
