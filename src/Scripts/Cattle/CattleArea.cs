using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using System.Collections.Generic;
using VR.Events;

/// <summary>
/// Collects its CattleSpot children and tracks whether the player is inside its trigger colliders.
/// While the player's attached vehicle carries cows, it shows placement UI on free spots.
/// </summary>
public class CattleArea : MonoBehaviour
{
	//Reference to the cattle contents
	private CattleContents cattleContents;

	//Stores a list of CattleSpots found in the CattleArea
	[HideInInspector]
	public CattleSpot[] cattleSpots;

	//Reference to game system
	VR_GameSystem gs;

	//Reference to spot ui prefab
	[SerializeField]
	private CattleSpotPlantUI plantUIPrefab;

	//Reference to game cattle prefab
	[SerializeField]
	private GameCattle gameCattlePrefab;

	/*******************
	 * Events
	 */
	public CattleAreaEvent OnPlayerEnterCattleArea;
	public CattleAreaEvent OnPlayerLeaveCattleArea;
	public GameCattleEvent OnCattlePlace;

	//Indicates if the player is in the area or not
	bool playerInArea = false;
	public bool PlayerInArea { get { return playerInArea; } }

	//Stores a list of gizmo displaying box colliders
	BoxCollider[] gizmoColliders;

	//Returns the amount of cattle a cattle area can hold
	public int CattleAmountLimit
	{
		// Capacity is the number of spots found by ReloadSpots. cattleSpots must be filled before
		// this or any spot loop runs.
		get { return cattleSpots.Length; }
	}

	//Returns the actual amount of cattle the area holds
	public int CattleAmount
	{
		get 
		{
			int val = 0;

			for(int i = 0; i < CattleAmountLimit; i++)
			{
				// Counts occupied spots only; empty spots do not add to the amount.
				if(cattleSpots[i].Cattle != null)
					val++;
			}

			return val;
		}
	}

	//Returns the average food value of cattle in the area
	public float areaFood
	{
		get 
		{
			float val = 0;

			for(int i = 0; i < cattleSpots.Length; i++)
			{
				if(cattleSpots[i].Cattle != null)
					val += cattleSpots[i].Cattle.FoodAmount;
			}

			// Averages over occupied spots only, and returns 0 when there are none. Example:
			// FoodAmount 1 and 0.5 on two of four spots gives 0.75.
			return CattleAmount == 0 ? 0f : val / CattleAmount;
		}
	}

	//Returns the average water value of cattle in the area
	public float areaWater
	{
		get
		{
			float val = 0;

			for(int i = 0; i < cattleSpots.Length; i++)
			{
				if(cattleSpots[i].Cattle != null)
					val += cattleSpots[i].Cattle.WaterAmount;
			}

			return CattleAmount == 0 ? 0f : val / CattleAmount;
		}
	}

	//Returns the average milk value of cattle in the area
	public float areaMilk
	{
		get
		{
			float val = 0;
			float max = 0;

			for(int i = 0; i < cattleSpots.Length; i++)
			{
				if(cattleSpots[i].Cattle != null)
				{
					val += cattleSpots[i].Cattle.MilkAmount;
					max += cattleSpots[i].Cattle.MaxMilkAmount;
				}
			}

			// Total milk divided by total capacity of the occupied spots, so the result runs 0..1.
			// Example: 3 of 10 and 5 of 10 gives 8/20 = 0.4. With no cattle, or all capacities
			// zero, it returns 0.
			return max == 0 ? 0f : val / max;
		}
	}

	//Loads data of cattle area
	private void LoadArea() 
	{
	}

	//Saves the cattle area
	private void SaveArea()
	{
	}

	public void OnEnable()
	{
		if(gs == null)
			gs = VR_GameSystem.Inst;
		// Needs VR_GameSystem.Inst and its cattleContents to exist when the area enables.
		cattleContents = gs.GC.cattleContents;
		cattleContents.AddArea(this);

		// Every listener added here is removed in OnDisable, so enable and disable cycles do not
		// stack duplicate forwards.
		OnPlayerEnterCattleArea.AddListener(gs.Events.OnPlayerEnterCattleArea.Invoke);
		OnPlayerLeaveCattleArea.AddListener(gs.Events.OnPlayerLeaveCattleArea.Invoke);
		OnCattlePlace.AddListener(gs.Events.OnGameCattlePlace.Invoke);
		OnCattlePlace.AddListener(OnCattlePlaceE);
		gs.Events.OnObjectLoad.AddListener(OnObjectLoad);
		gs.Events.OnObjectUnload.AddListener(OnObjectUnload);
		gs.Events.OnObjectUse.AddListener(OnObjectUse);
		gs.Events.OnVehicleAttach.AddListener(OnVehicleAttach);
		gs.Events.OnVehicleDetach.AddListener(OnVehicleDetach);
	}

	public void OnDisable()
	{
		// gs is null only if OnEnable never ran, in which case nothing was registered and
		// cattleContents is unset.
		if(gs != null)
		{
			cattleContents.RemoveArea(this);

			OnPlayerEnterCattleArea.RemoveListener(gs.Events.OnPlayerEnterCattleArea.Invoke);
			OnPlayerLeaveCattleArea.RemoveListener(gs.Events.OnPlayerLeaveCattleArea.Invoke);
			OnCattlePlace.RemoveListener(gs.Events.OnGameCattlePlace.Invoke);
			OnCattlePlace.RemoveListener(OnCattlePlaceE);
			gs.Events.OnObjectLoad.RemoveListener(OnObjectLoad);
			gs.Events.OnObjectUnload.RemoveListener(OnObjectUnload);
			gs.Events.OnObjectUse.RemoveListener(OnObjectUse);
			gs.Events.OnVehicleAttach.RemoveListener(OnVehicleAttach);
			gs.Events.OnVehicleDetach.RemoveListener(OnVehicleDetach);
		}
	}

	public void OnDrawGizmosSelected()
	{
        ShowOwnGizmo();
    }

	//If the player is flagged as true then skip any other input
	public void OnTriggerEnter(Collider col)
	{
		// A second enter while already inside is ignored, so status UIs are created once per
		// visit.
		if(playerInArea)
			return;

		if(col.gameObject.tag.Equals(GameObjectTags.Player))
		{
			playerInArea = true;

			// Creates status UIs for cattle already standing on spots.
			OnPlayerEnterCattleAreaE();
			OnPlayerEnterCattleArea.SafeInvoke(this);
		}
	}

	public void OnTriggerExit(Collider col)
	{
		// An exit is ignored unless an enter was recorded first.
		if(!playerInArea)
			return;

		if(col.gameObject.CompareTag(GameObjectTags.Player))
		{
			playerInArea = false;
			OnPlayerLeaveCattleArea.SafeInvoke(this);
		}
	}

	//Finds all CattleSpots in the children of this gameobject's transform and
	//adds them to the cattleSpots array
	public void ReloadSpots()
	{
		Transform parent = GetComponent<Transform>();

		List<CattleSpot> spots = new List<CattleSpot>();

		// Only direct children are scanned; deeper descendants are not.
		foreach(Transform child in parent)
		{
			CattleSpot cSpot = child.GetComponent<CattleSpot>();

			if(cSpot != null)
			{
				spots.Add(cSpot);
			}
		}

		//If there are no cattle spots throw an error and return
		if(spots.Count == 0)
		{
			// With no spots found, the previous cattleSpots array stays as it was and may be null.
			Debug.LogWarning("[CattleArea] There are no CattleSpot children in the CattleArea gameobject!");
			return;
		}

		cattleSpots = new CattleSpot[spots.Count];

		int counter = 0;
		foreach(CattleSpot cSpot in spots)
		{
			cattleSpots[counter] = cSpot;
			// Ids and names follow child order from 0. Reordering children and reloading renumbers
			// the spots.
			cSpot.id = counter;
			cSpot.name = "CattleSpot [" + counter + "]";
			counter++;

			// The CattleSpot.Cattle setter raises OnCattlePlace through owner, so owner must be
			// set.
			cSpot.owner = this;
		}
	}

	//Checks if a trailer contains cattle and if so show the ui
	private void CheckIfTrailerContainsCattle(ObjectCarrier carrier)
	{
		if(carrier == null)
		{
			Debug.Log("[CattleArea] Tried to check a null ObjectCarrier for a required carried object!", this);
			return;
		}

		// Either cow type is enough to show the UI.
		if(carrier.Contains(DynamicObject.DynamicObjectType.DOT_COW))
		{
			ShowPlantUI();
		}
		else if(carrier.Contains(DynamicObject.DynamicObjectType.DOT_ADULT_COW))
		{
			ShowPlantUI();
		}
		else
		{
			HidePlantUI();
		}
	}

	//Check the loaded objects if the player has an attached vehicle
	void OnObjectLoad(ObjectEventInfo info)
	{
		// Loads are checked only while something is attached; unloads are always checked so the UI
		// can hide.
		if(gs.Player.attachmentSlot.Attached != null)
		{
			CheckIfTrailerContainsCattle(info.carrier);
		}
	}

	//If trailer does not have cattle anymore then we hide the ui
	void OnObjectUnload(ObjectEventInfo info)
	{
		CheckIfTrailerContainsCattle(info.carrier);
	}

	void OnObjectUse(ObjectEventInfo info)
	{
	}

	//Player has entered the vehicle, so lets check if it has cattle and if so show ui
	void OnVehicleAttach(AttachmentEventInfo info)
	{
		Vehicle veh = info.attachment.vehicle;

		// Vehicles without a carrier leave the UI untouched.
		if(veh.objectCarrier != null)
		{
			CheckIfTrailerContainsCattle(veh.objectCarrier);
		}
	}

	//Hide the plant UI every time the player leaves the vehicle
	void OnVehicleDetach(AttachmentEventInfo info)
	{
		Vehicle veh = info.attachment.vehicle;

		if(veh.objectCarrier != null)
		{
			HidePlantUI();
		}
	}

	//Show plant ui for every spot that can hold
	private void ShowPlantUI()
	{
		//Show for every spot
		foreach(CattleSpot cSpot in cattleSpots)
		{
			ShowPlantUI(cSpot);
		}
	}

	//Hide for every spot the plant ui
	private void HidePlantUI()
	{
		//Hide for every spot
		foreach(CattleSpot cSpot in cattleSpots)
		{
			HidePlantUI(cSpot);
		}
	}

	private void ShowPlantUI(CattleSpot spot)
	{
		//Only show if the spot is free
		if(spot.Cattle != null)
			return;

		//Only create a new one if it was not already show
		if(spot.plantUI == null)
		{
			//Create instance
			spot.plantUI = Instantiate(plantUIPrefab);

			//Add it to the spot as a child and reset its transform
			spot.plantUI.transform.SetParent(spot.transform, false);

			//Assign back reference
			spot.plantUI.cattleSpot = spot;

			//Assign back reference
			spot.plantUI.cattleArea = this;
		}
	}

	private void HidePlantUI(CattleSpot spot)
	{
		//Only destroy if it exists
		if(spot.plantUI != null)
		{
			// Destroy is deferred to the end of the frame. After that, plantUI compares equal to
			// null, which lets ShowPlantUI create a new one.
			Destroy(spot.plantUI.gameObject);
		}
	}

	//Place cattle on spot
	public void PlantCattle(CattleSpot spot)
	{
		//Only plant the cattle if there is none on the spot already
		if(spot.Cattle != null)
			return;

		//Get the vehicle the player is attached to
		Vehicle veh = GameOperator.GetAttachedVehicle();

		if(veh == null)
			return;

		//Now we check for the storage slot
		//Storages are just used as an extra addon to a vehicle
		//Therefor there is no connection to the player in a storage
		//So we need to get the vehicle and check whichever vehicle the player is in
		//for a storage
		ObjectCarrier carrier = veh.objectCarrier;

		if(carrier == null)
			return;

		// Placing requires at least one cow of either kind in the carrier.
		if(!carrier.Contains(DynamicObject.DynamicObjectType.DOT_ADULT_COW) && !carrier.Contains(DynamicObject.DynamicObjectType.DOT_COW))
			return;

		//Place a cattle
		spot.Cattle = Instantiate(gameCattlePrefab, spot.transform.position, Quaternion.identity);

		//Play the plant sound if available
		if(cattleContents.cattlePlantSound != null)
			gs.Audio.Play(cattleContents.cattlePlantSound, spot.gameObject);

		//Hide the ui for the spot that a cattle was placed on
		HidePlantUI(spot);

		//If is adult cow play less feedback
		if(carrier.Contains(DynamicObject.DynamicObjectType.DOT_ADULT_COW))
		{
			carrier.Use(DynamicObject.DynamicObjectType.DOT_ADULT_COW);

			//Age to max
			spot.Cattle.SetAgeToMax();
		}
		else
		{
			carrier.Use(DynamicObject.DynamicObjectType.DOT_COW);
		}
	}

	//Shows a gizmo representing the current area
	void ShowOwnGizmo()
	{
		Color fillColor = new Color(1, 1, 1, 0.12f);
		Color borderColor = new Color(1, 1, 1, 0.3f);

		// The colliders are read on every draw, so edits show without calling ReloadSpots.
		gizmoColliders = gameObject.GetComponents<BoxCollider>();

		foreach(BoxCollider col in gizmoColliders)
		{
			Gizmos.color = fillColor;
			Gizmos.DrawCube(transform.position + col.center, col.size);

			Gizmos.color = borderColor;
			Gizmos.DrawWireCube(transform.position + col.center, col.size);
		}
	}

	//Shows the gizmos representing the spots as well as the area
	public void ShowGizmos()
	{
		ShowOwnGizmo();

		// Null entries are skipped.
		foreach(CattleSpot cSpot in cattleSpots)
		{
			if(cSpot != null)
				cSpot.ShowGizmo();
		}
	}

	//Checks if the target position is inside the area
	private bool IsInArea(Vector3 target)
	{
		return false;
	}

	//Checks if the target transform center point is inside the area
	private bool IsInArea(Transform target)
	{
		return false;
	}

	private void CreateGameCattleStatusUIForCattle(GameCattle cattle)
	{
		GameCattleStatusUI instance = Instantiate(gs.GC.cattleContents.cattleStatusUIPrefab);

		instance.Cattle = cattle;

		//Assign back reference
		instance.cameraFacer.target = cattle.transform;

		// Parented under the current level rather than the cattle. It follows the cattle through
		// cameraFacer.
		instance.transform.SetParent(gs.levelLoader.CurrentLevel.gameObject.transform);
	}

	private void OnPlayerEnterCattleAreaE()
	{
		foreach(CattleSpot spot in cattleSpots)
		{
			if(spot.Cattle != null)
			{
				CreateGameCattleStatusUIForCattle(spot.Cattle);
			}
		}
	}

	private void OnCattlePlaceE(GameCattle cattle)
	{
		// Outside the area no UI is made here; OnPlayerEnterCattleAreaE creates it on the next
		// entry.
		if(playerInArea)
		{
			CreateGameCattleStatusUIForCattle(cattle);
		}
	}
}
