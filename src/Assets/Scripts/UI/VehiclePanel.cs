/*
 * Switches the vehicle HUD sub-panels to match the player's vehicle and whatever is attached to
 * it. OnEnable subscribes to the player-change, attach and detach events and then runs Configure.
 * The player-change and attach handlers both run Configure again. Detaching only hides the four
 * sub-panels. Configure always hides all four first and then enables at most one, chosen by
 * vehicle type.
 */
using UnityEngine;

public class VehiclePanel : MonoBehaviour 
{
	public AttachmentPanel attachmentPanel;
	public GameObject combinePanel;
	public GameObject fertilizerPanel;
	public GameObject plowPanel;
	public GameObject trimPanel;
	[HideInInspector]
	public Vehicle player;

	private VR_GameSystem gs;

	public void OnPlayerVehicleChange(Vehicle pl)
	{
		player = pl;
		Configure();
	}

	public void OnVehicleAttach(AttachmentEventInfo aei)
	{
		Configure();
	}

	/// <summary>
	/// Only the tool panels are hidden here. The attachment panel stays as Configure last set it.
	/// </summary>
	public void OnVehicleDetach(AttachmentEventInfo aei)
	{
		combinePanel.SetActive(false);
		fertilizerPanel.SetActive(false);
		plowPanel.SetActive(false);
		trimPanel.SetActive(false);
	}

	private void OnEnable ()
	{
		if(gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		gs.Events.OnPlayerVehicleChange.AddListener(OnPlayerVehicleChange);
		gs.Events.OnVehicleAttach.AddListener(OnVehicleAttach);
		gs.Events.OnVehicleDetach.AddListener(OnVehicleDetach);

		// If the game system has no player, the last assigned player is kept.
		if(gs.Player != null)
		{
			player = VR_GameSystem.Inst.Player;
		}
		Configure();
	}

	private void Configure()
	{
		combinePanel.SetActive(false);
		fertilizerPanel.SetActive(false);
		plowPanel.SetActive(false);
		trimPanel.SetActive(false);

		if(player == null)
		{
			attachmentPanel.gameObject.SetActive(false);
			return;
		}

		// A tractor with a slot shows the attachment panel plus the panel for the fertilizer
		// dispenser, ground mixer or weed trimmer when one is attached. For any other vehicle type
		// the attachment panel's state is left unchanged.
		if(player.type == Vehicle.VehicleType.VT_TRACTOR)
		{
			if(player.attachmentSlot != null)
			{
				attachmentPanel.slot = player.attachmentSlot;
				attachmentPanel.gameObject.SetActive(true);

				if(player.attachmentSlot.Attached != null)
				{
					if(player.attachmentSlot.Attached.vehicle.type == Vehicle.VehicleType.VT_FERTILIZER_DISPENSER)
					{
						fertilizerPanel.SetActive(true);
					}
					else if(player.attachmentSlot.Attached.vehicle.type == Vehicle.VehicleType.VT_GROUND_MIXER)
					{
						plowPanel.SetActive(true);
					}
					else if(player.attachmentSlot.Attached.vehicle.type == Vehicle.VehicleType.VT_WEED_TRIMMER)
					{
						trimPanel.SetActive(true);
					}
				}
			}
			else
			{
				attachmentPanel.gameObject.SetActive(false);
			}
		}
		else if(player.type == Vehicle.VehicleType.VT_COMBINE_HAVERSTER)
		{
			attachmentPanel.gameObject.SetActive(false);
			combinePanel.SetActive(true);
		}
	}

	public void OnDisable()
	{
		if(gs != null)
		{
			gs.Events.OnPlayerVehicleChange.RemoveListener(OnPlayerVehicleChange);
			gs.Events.OnVehicleAttach.RemoveListener(OnVehicleAttach);
			gs.Events.OnVehicleDetach.RemoveListener(OnVehicleDetach);
		}
	}
}
