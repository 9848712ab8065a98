/*
 * Prices and performs milling of the wheat seeds carried by the player's vehicle. On enable it
 * shows the cost based on the carrier's seed count and hooks the button to Mill, which charges
 * cash, unloads and destroys the seeds, and loads one flour item per seed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Mill panel script.
/// </summary>
public class MillPanel : MonoBehaviour {

	public Button millButton;

	public Text costText;

	public int millCostPerUnit = 10;

	VR_GameSystem gs;

	public AudioClip millSound;

	public AudioClip notEnoughCashSound;

	public GameObject languageSystem;

	private void OnEnable()
	{
		if(gs == null)
			gs = VR_GameSystem.Inst;
		ObjectCarrier cr = GameOperator.GetObjectCarrier();
		if(cr != null)
		{
			// The cost shown is millCostPerUnit times the seed count, e.g. 4 seeds at the default
			// 10 gives 40$. With no seeds the text becomes a dash, and with no carrier it is left
			// as it was.
			int itemAmount =  cr.ItemAmount(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
			if(itemAmount > 0)
				costText.text = (languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 107]) +  " " + (millCostPerUnit*itemAmount) + "$";
			else
				costText.text = "-";
		}

		// Paired with RemoveListener in OnDisable so that repeated enable and disable cycles do
		// not stack duplicate Mill handlers.
		millButton.onClick.AddListener(Mill);
	}

	private void OnDisable()
	{
		millButton.onClick.RemoveListener(Mill);
	}
	/// <summary>
	/// Does the Mill.
	/// </summary>
	public void Mill()
	{

		ObjectCarrier cr = GameOperator.GetObjectCarrier();

		if(cr == null)
		{
			gs.Audio.Play(notEnoughCashSound);
			return;
		}

		int itemAmount =  cr.ItemAmount(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);

		int cost = itemAmount*millCostPerUnit;

		// Both checks are needed because with zero seeds the cost is 0 and the cash test alone
		// would pass.
		if(gs.stats.Cash >= cost && itemAmount > 0)
		{
			ObjectForPickup[] unloadedObjects = cr.UnloadAll(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);

			foreach(ObjectForPickup ofp in unloadedObjects)
			{
				Destroy(ofp.gameObject);
			}
			DynamicObject flourPrefab = gs.GC.shed.GetItemPrefab(DynamicObject.DynamicObjectType.DOT_FLOUR);
			// One flour item is made per destroyed seed, from the prefab of the shed slot for
			// flour, and each instance goes straight into the carrier.
			for(int i = 0; i < itemAmount; i++)
			{
				DynamicObject flour = Instantiate(flourPrefab);
				cr.QuickLoad(flour.ofp);
			}
			gs.stats.Cash -= cost;

			gs.Audio.Play(millSound);
			costText.text = (languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 107]) + " 0$";
		}
		else
		{
			gs.Audio.Play(notEnoughCashSound);
		}
	}
}
