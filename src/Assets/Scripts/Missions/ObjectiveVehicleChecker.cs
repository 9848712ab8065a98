/*
 * Fulfils its objective on any player vehicle change, or at once on enable if a player vehicle is
 * already set.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveVehicleChecker : MonoBehaviour 
{
	public MissionObjectiveProxy mop;
	private VR_GameSystem gs;

	// Use this for initialization
	void OnEnable() 
	{
		gs = VR_GameSystem.Inst;

		// Subscribes before the immediate check, so a change raised after enabling still reaches
		// the handler.
		gs.Events.OnPlayerVehicleChange.AddListener(OnPlayerVehicleChange);

		if (gs.Player != null)
		{
			OnPlayerVehicleChange(VR_GameSystem.Inst.Player);
		}
		
	}

	void OnDisable()
	{
		if (gs != null) 
		{
			gs.Events.OnPlayerVehicleChange.RemoveListener(OnPlayerVehicleChange);
		}
	}

	public void OnPlayerVehicleChange(Vehicle veh)
	{
		mop.objective.Fulfilled = true;
	}
}
