/*
 * Lets the player pick a starting vehicle by index, moves a highlight rectangle onto the chosen
 * button and spawns a copy of that vehicle as the game system's player.
 * FreezerPojazdu.FreezujPojazd runs in both Awake and Start.
 */
using UnityEngine;

public class VehicleSelectionPanel : MonoBehaviour
{
	[SerializeField]
	private RectTransform selection;
	[SerializeField]
	private Vehicle[] vehicles;
	
	private Vehicle selectedVehicle; //wybrany pojazd startowy

	public void Start()
	{
		GetComponent <FreezerPojazdu>().FreezujPojazd();
	}

	public void Awake()
	{
		GetComponent <FreezerPojazdu>().FreezujPojazd();
	}

	public void MoveSelectionTo(RectTransform target)
	{
		selection.anchoredPosition = target.anchoredPosition;
	}

	/// <summary>
	/// An out-of-range id keeps the previous selection.
	/// </summary>
	public void SelectVehicle(int id)
	{
		if(id >= 0 && id < vehicles.Length)
		{
			selectedVehicle = vehicles[id];
		}
	}

	/// <summary>
	/// Does nothing until a vehicle has been selected. Each call spawns a new instance.
	/// </summary>
	public void StartWithCurrentVehicle()
	{
		if(selectedVehicle != null)
		{
			Vehicle pVehicle = Instantiate (selectedVehicle);
			VR_GameSystem.Inst.Player = pVehicle;
		}
	}
}
