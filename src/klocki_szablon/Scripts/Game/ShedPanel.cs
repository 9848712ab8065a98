/*
 * Drives the shed panel for the vehicle the player is attached to. OnEnable caches the shed,
 * ConfigurePanel picks the vehicle and sets the swap button, and only when a vehicle with a
 * carrier is found does the panel subscribe to the shed's store and remove events, so the cargo
 * count and Store button follow changes. OnDisable clears the vehicle and unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shed panel script - Interaction with vehicle and shed inventory.
/// </summary>
public class ShedPanel : MonoBehaviour
{


	public Button storeButton;

	public Text vehicleContentsText;

	public Button vehicleSwapButton;
	
	public Text swapText;

	ShedStorage shed;
			
	Vehicle vehicle;

	public GameObject languageSystem;

	private void OnEnable()
	{
		if(shed == null)
		{
			shed = VR_GameSystem.Inst.GC.shed;
			if(shed == null)
				Debug.LogError("[ShedPanel] Missing shed object added to the GameContents!");
		}
		ConfigurePanel();		
		// The vehicle stays null when nothing is attached or the attached vehicle has no object
		// carrier; then no listeners are added and only the default localized text is shown.
		if(vehicle == null)
		{
			return;
		}
		shed.OnObjectStore.AddListener(UpdatePanel);
		shed.OnObjectRemove.AddListener(UpdatePanel);
		// Called once directly so the panel reflects the current cargo before any event fires; the
		// argument is unused.
		UpdatePanel(null);
	}


	private void OnDisable()
	{
		storeButton.interactable = false;

		// Mirrors OnEnable, which subscribes only when a vehicle was found, so these
		// RemoveListener calls match the earlier AddListener calls.
		if(vehicle == null)
		{
			return;
		}

		vehicle = null;

		shed.OnObjectStore.RemoveListener(UpdatePanel);
		shed.OnObjectRemove.RemoveListener(UpdatePanel);
	}

	/// <summary>
	/// Updates the vehicle contents text.
	/// </summary>
	private void UpdateVehicleContentsText()
	{
		vehicleContentsText.text = "Cargo: " + vehicle.objectCarrier.UsedSlots + " / " + vehicle.objectCarrier.TotalSlots;
	}
	

	/// <summary>
	/// Updates the panel.
	/// </summary>
	/// <param name="dobj">The dobj.</param>
	private void UpdatePanel(DynamicObject dobj)
	{
		UpdateVehicleContentsText();
		// The Store button is usable only while the carrier holds at least one item.
		if(vehicle.objectCarrier.UsedSlots > 0)
		{
			storeButton.interactable = true;
		}
		else
		{
			storeButton.interactable = false;
		}

	}

	/// <summary>
	/// Configures the panel in the OnEnable call.
	/// </summary>
	private void ConfigurePanel()
	{
		storeButton.interactable = false;

		vehicleContentsText.text = (languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 69]);


			
		if(VR_GameSystem.Inst.Player.attachmentSlot != null)
		{
			Attachment att = VR_GameSystem.Inst.Player.attachmentSlot.Attached;
			
			// Vehicle swapping is allowed only when nothing is attached.
			if(att == null)
			{
				swapText.text = string.Empty;
				vehicleSwapButton.interactable = true;
				return;
			}
			else
			{
				swapText.text = (languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 73]);
				vehicleSwapButton.interactable = false;
			}
			
			if(att.vehicle.objectCarrier == null)
			{
				return;
			}
			vehicle = att.vehicle;
			
		}


	}

	/// <summary>
	/// The button is disabled at once because StoreAll empties the carrier.
	/// </summary>
	public void StoreAll()
	{
		shed.StoreAll();
		storeButton.interactable = false;
		UpdateVehicleContentsText();
	}
}
