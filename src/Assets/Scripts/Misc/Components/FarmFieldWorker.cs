/*
 * While Work(true) holds and the object is inside a trigger tagged FarmField, does field work each
 * frame at workRate per second: a ground mixer plows, a combine or weed trimmer harvests, turning
 * each harvestAmount of crops into a harvest object.
 */
using UnityEngine;

public class FarmFieldWorker : MonoBehaviour
{
	[Tooltip("The field work done in a second: plowing for a ground mixer, crops harvested for a combine or a trimmer.")]
	[SerializeField]
	private float workRate = 0.1f;
	[Tooltip("The amount of crops harvested that makes one harvest object.")]
	[SerializeField]
	private float harvestAmount = 0.25f;
	[SerializeField]
	private DynamicObject harvestPrefab;

	private Vehicle vehicle;
	private FarmField farmField;
	private bool working = false;
	private float harvested = 0f;

	public void Awake()
	{
		vehicle = GetComponent<Vehicle>();
	}

	public void Work(bool state)
	{
		working = state;
	}

	public void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag(GameObjectTags.FarmField))
		{
			farmField = col.GetComponent<FarmField>();
		}
	}
	public void OnTriggerExit(Collider col)
	{
		// Leaving a field other than the one held changes nothing.
		if (farmField != null && col.gameObject == farmField.gameObject)
		{
			farmField = null;
		}
	}

	public void Update()
	{
		if (!working || farmField == null) { return; }

		float amount = workRate * Time.deltaTime;
		// Other vehicle types do no work.
		switch (vehicle.type)
		{
			case Vehicle.VehicleType.VT_GROUND_MIXER:
				farmField.Plow(amount);
				break;
			case Vehicle.VehicleType.VT_COMBINE_HAVERSTER:
			case Vehicle.VehicleType.VT_WEED_TRIMMER:
				Harvest(amount);
				break;
		}
	}

	private void Harvest(float amount)
	{
		float crops = farmField.Crops;
		farmField.HarvestCrop(amount);
		// Counts how far the field's Crops actually dropped, not amount. At the defaults, 0.1 a
		// second against 0.25, one object takes 2.5 seconds.
		harvested += crops - farmField.Crops;

		// A loop, so one large drop yields several objects; the remainder carries over.
		while (harvested >= harvestAmount)
		{
			harvested -= harvestAmount;
			DynamicObject harvest = GameOperator.SpawnItemOnWorld(harvestPrefab, transform);
			if (vehicle.objectCarrier != null)
			{
				vehicle.objectCarrier.Load(harvest.ofp);
			}
			VR_GameSystem.Inst.Events.OnObjectHaversted.SafeInvoke(harvest);
		}
	}
}
