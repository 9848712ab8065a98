using UnityEngine;
using VR.Events;

/// <summary>
/// Edited inline in VehicleContents.vehicles. owner is set in VehicleContents.Awake, and Spawn
/// needs it.
/// </summary>
[System.Serializable]
public class GameVehicle 
{
	//A reference to the vehicle contents
	[HideInInspector]
	public VehicleContents owner;

	//A reference to the vehicle prefab
	public Vehicle vehiclePrefab;

	//When the vehicle is spawned we store the reference to it here
	//The user can only own one vehicle of its kind so adding additional
	//checks is pretty useless, therefor if the reference is null the game thinks the vehicle
	//is not spawned
	private Vehicle spawnedVehicle;

	//Indicates whether the player has unlocked the vehicle to spawn or not
	[SerializeField]
	private bool isUnlocked;

	//We do not store a reference to the spawned vehicle
	//since it can only be done once to avoid multiple vehicles with same states.
	//If the player wants to change state of a vehicle it has to be done with the prefab
	private bool isSpawned;

	//OnVehicleSpawn
	[HideInInspector]
	public VehicleEvent OnVehicleSpawn;
	//OnVehicleDespawn
	[HideInInspector]
	public VehicleEvent OnVehicleDespawn;

	public bool IsSpawned { get { return isSpawned; } }

	public bool IsUnlocked { get { return isUnlocked; } }

	public void LoadSettings()
	{
		// Marks the vehicle unlocked unconditionally.
		isUnlocked = true;
	}

	//Spawns the vehicle but only does this if there is no other vehicle that was
	//already Spawned. Nonetheless if there alreay is one just return false
	public bool Spawn()
	{
		// When every spawn is occupied this returns false, before the spawned check and without a
		// log.
		VehicleGarageSpawnArea sa = owner.GetSpawn();

		//Is no spawn available make the player clear other vehicle
		if(sa == null)
			return false;

		//If already spawned return false
		if(isSpawned)
		{
			Debug.LogWarning("[GameVehicle] : Tried to spawn a vehicle that is already spawned!");

			return false;
		}

		//Spawn vehicle
		spawnedVehicle = GameObject.Instantiate(vehiclePrefab, sa.target.transform.position, sa.target.transform.rotation);

		//Set parent
		spawnedVehicle.transform.parent = owner.TargetVehicleParent;

		//Mark as spawned
		isSpawned = true;

		//Link vehicle to spawn area
		sa.VehicleInArea = spawnedVehicle;

		//Assign events
		spawnedVehicle.OnVehicleSpawn.AddListener(OnVehicleSpawnE);
		// The vehicle's own events keep isSpawned in step; a despawn clears it so Spawn works
		// again.
		spawnedVehicle.OnVehicleDespawn.AddListener(OnVehicleDespawnE);

		return true;
	}

	private void OnVehicleSpawnE(Vehicle veh)
	{
		if(isSpawned)
			Debug.LogError("[GameVehicle] Vehicle was spawned, but still tried to spawn!");

		// isSpawned always ends true; the log only reports the mismatch.
		isSpawned = true;
		OnVehicleSpawn.SafeInvoke(veh);
	}

	private void OnVehicleDespawnE(Vehicle veh)
	{
		if(!isSpawned)
			Debug.LogError("[GameVehicle] Vehicle was NOT spawned, but still tried to despawn!");

		isSpawned = false;
		OnVehicleDespawn.SafeInvoke(veh);
	}

	//Despawns the vehicle if it was previously marked as spawned
	public void Despawn()
	{
		if(!isSpawned)
		{
			Debug.LogWarning("[GameVehicle] : Tried to despawn vehicle that is not spawned!");
			return;
		}

		// isSpawned is not cleared here; it is cleared when the vehicle raises OnVehicleDespawn.
		GameObject.Destroy(spawnedVehicle.gameObject);
	}
}
