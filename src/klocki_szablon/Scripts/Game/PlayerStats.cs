using UnityEngine;

/// <summary>
/// Gets and sets player stats - should be initialized on scene's start (or when they are changed)
/// </summary>
public class PlayerStats : MonoBehaviour
{
	/// <summary>
	/// The cash.
	/// </summary>
	private int cash;

	/// <summary>
	/// The misja start.
	/// </summary>
	public int misjaStart;

	/// <summary>
	/// Gets or sets the player's vehicle's fuel.
	/// </summary>
	/// <value>The fuel.</value>
	public float Fuel
	{
		// The value lives on the player's vehicleMovement; this property holds no copy of it.
		get
		{
			return VR_GameSystem.Inst.Player.vehicleMovement.Fuel;
		}
		set
		{
			VR_GameSystem.Inst.Player.vehicleMovement.Fuel = value;
			// Raised with the new value on every assignment, even when the value is unchanged.
			if(VR_GameSystem.Inst.Events.OnFuelChange != null)
				VR_GameSystem.Inst.Events.OnFuelChange.Invoke(value);
		}
	}

	/// <summary>
	/// Gets the maximum fuel level.
	/// </summary>
	/// <value>The max fuel.</value>
	public float MaxFuel
	{
		get
		{
			return VR_GameSystem.Inst.Player.vehicleMovement.MaxFuel;
		}
	}

	/// <summary>
	/// Gets or sets the player's amount of money.
	/// </summary>
	/// <value>The cash.</value>
	public int Cash
	{
		get
		{
			return cash;
		}
		set
		{
			// OnCashChange fires on every assignment, including the loads in LoadStats.
			cash = value;
			if(VR_GameSystem.Inst.Events.OnCashChange != null)
				VR_GameSystem.Inst.Events.OnCashChange.Invoke(value);
		}
	}
	/// <summary>
	/// Loads saved player's stats - Cash and mission.
	/// </summary>
	public void LoadStats()
	{
		// Keys are a name plus currentSlot; for example, slot "2" reads "Cash2" and "Misja2". A
		// missing key resets the value to 0, so a fresh slot starts empty.
		if(PlayerPrefs.HasKey("Cash"+VR_GameSystem.Inst.currentSlot))
		{
			Cash = (PlayerPrefs.GetInt("Cash"+VR_GameSystem.Inst.currentSlot, Cash));
		}	
		else if(!PlayerPrefs.HasKey("Cash"+VR_GameSystem.Inst.currentSlot))
		{
			Cash = 0;
		}
		if(PlayerPrefs.HasKey("Misja"+VR_GameSystem.Inst.currentSlot))
		{
			misjaStart = (PlayerPrefs.GetInt("Misja"+VR_GameSystem.Inst.currentSlot));
		}
		else if(!PlayerPrefs.HasKey("Misja"+VR_GameSystem.Inst.currentSlot))
		{
			misjaStart = 0;
		}
	}


	/// <summary>
	/// Saves player's stats - Cash and mission.
	/// </summary>
	public void SaveStats()
	{
		// Values go to PlayerPrefs under the same slot-suffixed keys that LoadStats reads.
		PlayerPrefs.SetInt("Cash"+VR_GameSystem.Inst.currentSlot, Cash);
		PlayerPrefs.SetInt("Misja"+VR_GameSystem.Inst.currentSlot, misjaStart);
	}

	/// <summary>
	/// Picks the key suffix, so it must be set before LoadStats or SaveStats for the intended slot.
	/// </summary>
	public void UstawCurrentSlot(string cslot)
	{
		VR_GameSystem.Inst.currentSlot = cslot;
	}
	public void UstawKolejnaMisje()
	{
		misjaStart = misjaStart +1;
	}
}
