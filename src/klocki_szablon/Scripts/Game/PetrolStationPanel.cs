/*
 * Sells a full tank of fuel. The cost is refuelCostPerUnit for each whole unit between the
 * vehicle's max and current fuel; it is shown on enable and charged by Refuel, which the button
 * calls while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Petrol station panel script.
/// </summary>
public class PetrolStationPanel : MonoBehaviour {

	public Button refuelButton;

	public Text costText;

	public int refuelCostPerUnit = 10;

	VR_GameSystem gs;

	public AudioClip refuelSound;

	public AudioClip notEnoughCashSound;

	public GameObject languageSystem;


	private void OnEnable()
	{
		if(gs == null)
			gs = VR_GameSystem.Inst;
		// The cast truncates, e.g. max 50 and fuel 47.6 gives 2 units, 20$ at the default rate,
		// while Refuel still sets Fuel all the way to MaxFuel.
		int refuelAmount = (int)(gs.stats.MaxFuel - gs.stats.Fuel);
		costText.text = (languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 107]) + " " + (refuelCostPerUnit*refuelAmount) + "$";
		refuelButton.onClick.AddListener(Refuel);
	}

	private void OnDisable()
	{
		refuelButton.onClick.RemoveListener(Refuel);
	}

	/// <summary>
	/// Does the refuel.
	/// </summary>
	public void Refuel()
	{
		int refuelAmount = (int)(gs.stats.MaxFuel - gs.stats.Fuel);

		int cost = refuelAmount*refuelCostPerUnit;

		// An amount of 0 (tank full, or less than one unit short) is refused with the no-cash
		// sound even though the cost is 0.
		if(gs.stats.Cash >= cost && refuelAmount > 0)
		{
			gs.stats.Fuel = gs.stats.MaxFuel;
			gs.stats.Cash -= cost;
			gs.Audio.Play(refuelSound);
			costText.text = (languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 107]) + " 0$";
		}
		else
		{
			gs.Audio.Play(notEnoughCashSound);
		}
	}
}
