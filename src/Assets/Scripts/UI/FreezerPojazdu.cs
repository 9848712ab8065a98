/*
 * Stops the player's current vehicle by making its body kinematic; without a player or movement it
 * does nothing.
 */
using UnityEngine;

public class FreezerPojazdu : MonoBehaviour
{
	//zamraza aktualny pojazd gracza
	public void FreezujPojazd()
	{
		Vehicle pojazd = VR_GameSystem.Inst.Player;
		if(pojazd != null && pojazd.vehicleMovement != null)
		{
			pojazd.vehicleMovement.vehicleBody.isKinematic = true;
		}
	}
}
