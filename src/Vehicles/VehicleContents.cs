using UnityEngine;
using System.Collections.Generic;

//A vehicle contents contains all infomation about the
//vehicles available and the dynamic settings assigned
//by the user
public class VehicleContents : MonoBehaviour
{
	//Garage ui
	public VehicleGarageHiderUI garageUIPrefab;

	//Where should the vehicles be set as a parent
	private Transform targetVehicleParent;

	//Information about the vehicles available
	public GameVehicle[] vehicles;

	//Stores information which vehicles are next to a garage area
	private List<VehicleAtGarageArea> vehiclesInGarageArea = new List<VehicleAtGarageArea>();

	//Holds all vehicle spawns that are registered
	public VehicleGarageSpawnArea[] spawns;

	//Reference to game system
	VR_GameSystem gs;

	//Property to access the targeted transform parent
	public Transform TargetVehicleParent
	{
		get { return targetVehicleParent; }
		set 
		{
			// Null falls back to this transform, so the parent is never null after a set.
			if(value == null)
				targetVehicleParent = transform;
			else
				targetVehicleParent = value;
		}
	}

	//Use this on awake
	void Awake()
	{
		//Set default target parent
		if(targetVehicleParent == null)
			targetVehicleParent = transform;

		//Set our own owner variable
		foreach(GameVehicle gv in vehicles)
		{
			// Gives every GameVehicle the owner that Spawn reads. vehicles must be assigned in the
			// Inspector.
			gv.owner = this;
		}
	}

	//Subscribe to events
	void OnEnable()
	{
		// Gives AddSpawnArea an array to push into.
		if(spawns == null)
			spawns = new VehicleGarageSpawnArea[0];

		//Subscribe
		if(gs == null)
			gs = VR_GameSystem.Inst;
		
		gs.Events.OnVehicleEnterGarageArea.AddListener(OnVehicleEnterGarageArea);
		gs.Events.OnVehicleLeaveGarageArea.AddListener(OnVehicleLeaveGarageArea);

		gs.Events.OnVehicleAttach.AddListener(OnVehicleAttach);
		gs.Events.OnVehicleDetach.AddListener(OnVehicleDetach);
	}

	//Unsubscribe from events
	void OnDisable()
	{
		// gs is null only if OnEnable never ran, so nothing is subscribed.
		if(gs != null)
		{
			gs.Events.OnVehicleEnterGarageArea.RemoveListener(OnVehicleEnterGarageArea);
			gs.Events.OnVehicleLeaveGarageArea.RemoveListener(OnVehicleLeaveGarageArea);

			gs.Events.OnVehicleAttach.RemoveListener(OnVehicleAttach);
			gs.Events.OnVehicleDetach.RemoveListener(OnVehicleDetach);
		}
	}
		
	//Returnes the vehicle at garage area for specific vehicle if there is one
	private VehicleAtGarageArea GetVehicleAtGarageArea(Vehicle vehicle)
	{
		// Returns the first entry for the vehicle, or null if there is none.
		foreach(VehicleAtGarageArea area in vehiclesInGarageArea)
		{
			if(area.vehicle == vehicle)
				return area;
		}

		return null;
	}
		
	//Called by garage area when someone enters the area
	public void OnVehicleEnterGarageArea(VehicleGarageSpawnAreaEventInfo info)
	{
		//If the vehicle is a tractor, skip logic
		if(info.vehicle.type == Vehicle.VehicleType.VT_TRACTOR)
			return;

		//If the vehicle is a combine, skip logic
		if(info.vehicle.type == Vehicle.VehicleType.VT_COMBINE_HAVERSTER)
			return;

		//If the trailer has objects do not show store or despawn info -> users cant store when there is something on the vehicle
		if(info.vehicle.objectCarrier != null && info.vehicle.objectCarrier.UsedSlots > 0)
			return;

		//Create instance and add to list
		VehicleAtGarageArea vehicleAtArea = new VehicleAtGarageArea();
		vehicleAtArea.vehicle = info.vehicle;
		vehicleAtArea.spawnArea = info.spawnArea;

		//Only do logic if the vehicle is not attached
		if(gs.Player.attachmentSlot.Attached != null)
		{
			if(gs.Player.attachmentSlot.Attached.vehicle == info.vehicle)
			{
				vehiclesInGarageArea.Add(vehicleAtArea);
				return;
			}
		}

		vehicleAtArea.ui = GameObject.Instantiate<VehicleGarageHiderUI>(garageUIPrefab);
		vehiclesInGarageArea.Add(vehicleAtArea);

		//Initialize
		vehicleAtArea.ui.Init(info.spawnArea, info.vehicle);
	}
		
	public void OnVehicleLeaveGarageArea(VehicleGarageSpawnAreaEventInfo info)
	{
		//Try to find the associated data
		VehicleAtGarageArea vehicleAtArea = GetVehicleAtGarageArea(info.vehicle);

		// Leaving without a stored entry does nothing.
		if(vehicleAtArea != null)
		{
			//If found destroy UI and remove
			vehiclesInGarageArea.Remove(vehicleAtArea);

			//ui could be null in case the player attached the vehicle whilst standing inside the appropriate
			//vehicle garage area
			if(vehicleAtArea.ui != null)
				vehicleAtArea.ui.SafeDestroy();
		}
	}

	#region Ui destroyment / constructors

	//Immediately destroy the ui on vehicle attach
	void OnVehicleAttach(AttachmentEventInfo info)
	{
		VehicleAtGarageArea area = GetVehicleAtGarageArea(info.attachment.vehicle);

		// The field is not cleared here. OnVehicleDetach creates a new UI only when area.ui tests
		// null.
		if(area != null && area.ui != null)
		area.ui.SafeDestroy();
	}

	//Create a next ui for the detached vehicle
	void OnVehicleDetach(AttachmentEventInfo info)
	{
		VehicleAtGarageArea area = GetVehicleAtGarageArea(info.attachment.vehicle);

		// Only vehicles that still have a garage entry get a UI back.
		if(area != null && area.ui == null)
		{
			//No associated ui found -> create new one
			area.ui = GameObject.Instantiate<VehicleGarageHiderUI>(garageUIPrefab);
			area.ui.Init(area.spawnArea, area.vehicle);
		}
	}

	#endregion

	#region Spawn point registration
	//Adds a spawn to the list
	public void AddSpawnArea(VehicleGarageSpawnArea spawn)
	{
		// The result is assigned back, replacing the stored array.
		spawns = spawns.PushSlot(spawn);
	}

	//Removes a spawn from the list
	public void RemoveSpawnArea(VehicleGarageSpawnArea spawn)
	{
		spawns = spawns.Remove(spawn);
	}

	//Return the first available spawn
	//Returns null if all spawns are in use
	public VehicleGarageSpawnArea GetSpawn()
	{
		// First free spawn in registration order; null when all are occupied or none are
		// registered.
		foreach(VehicleGarageSpawnArea spawn in spawns)
		{
			if(spawn.VehicleInArea == null)
				return spawn;
		}

		return null;
	}
	#endregion

	//Helper class
	public class VehicleAtGarageArea
	{
		//A refernece to a vehicle
		public Vehicle vehicle;

		//A reference to a ui
		public VehicleGarageHiderUI ui;

		//In case the player removes the vehicle whilst attached to it, the spawn instance
		//will not be available anymore. Therefor we have to store it as well
		public VehicleGarageSpawnArea spawnArea;
	}
}
