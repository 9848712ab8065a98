/*
 * Tracks how many items of one type are in the shed and fulfils the objective when that count
 * reaches amountRequired. The count is seeded from the shed on enable, then adjusted by store and
 * remove events.
 */
using UnityEngine;

public class ObjectiveShedContainingObjects : MonoBehaviour 
{
	public MissionObjectiveProxy mop;
	private VR_GameSystem gs;

	public DynamicObject.DynamicObjectType objectType;

	public enum ObjectiveShedContainingObjectsType
	{
		OSCOT_PERCENTAGE = 0,
		OSCOT_AMOUNT
	}

	public ObjectiveShedContainingObjectsType type;
	public int amountRequired;
	private int currentAmount = 0;

	public float percentage;

	public void OnEnable()
	{
		if (gs == null) 
		{
			gs = VR_GameSystem.Inst;
		}

		gs.GC.shed.OnObjectStore.AddListener(ObjectAddedToShed);
		gs.GC.shed.OnObjectRemove.AddListener(ObjectRemovedFromShed);

		if (type == ObjectiveShedContainingObjectsType.OSCOT_PERCENTAGE) 
		{
			// Percentage mode scales the starting count and truncates: percentage 0.5 with 7 items
			// gives 3.
			currentAmount = (int)(percentage * gs.GC.shed.GetItemAmount (objectType));
		} 
		else 
		{
			currentAmount = gs.GC.shed.GetItemAmount (objectType);
		}

		// Checks at once, so a shed that already holds enough fulfils without waiting for an
		// event.
		CheckObjective();
	}

	public void OnDisable()
	{
		if (gs != null) 
		{
			gs.GC.shed.OnObjectStore.RemoveListener(ObjectAddedToShed);
			gs.GC.shed.OnObjectRemove.RemoveListener(ObjectRemovedFromShed);
		}
	}


	void CheckObjective()
	{
		if (currentAmount >= amountRequired) 
		{
			mop.objective.Fulfilled = true;
		}
	}

	void ObjectAddedToShed(DynamicObject dobj)
	{
		if (dobj.type == objectType) 
		{
			currentAmount++;
			CheckObjective();
		}
	}

	void ObjectRemovedFromShed(DynamicObject dobj)
	{
		if (dobj.type == objectType) 
		{
			// A removal lowers the count but never clears Fulfilled.
			currentAmount--;
			CheckObjective();
		}
	}
}
