/*
 * Fulfils its objective when the secondary objectives of the same mission have raised their
 * fulfilled event the required number of times, each invocation counting once.
 */
using UnityEngine;

public class ObjectiveSuccesInOneSecondaryMissions : MonoBehaviour 
{
	public MissionObjectiveProxy mop;

	private int secondaryObjectivesFulfilled = 0;

	public int secondaryObjectivesToFulfill = 1;



	// Use this for initialization
	void Start () 
	{
		foreach(MissionObjective obj in mop.objective.owner.objectives) 
		{
			if (obj.type == MissionObjective.ObjectiveType.OT_SECONDARY) 
			{
				obj.OnObjectiveFulfilled.AddListener(OnObjectiveFulfill);
			}
		}
	}

	void OnObjectiveFulfill(MissionObjective obj)
	{
		secondaryObjectivesFulfilled++;

		// Equality triggers only at the exact count; later fulfilments don't set it again.
		if (secondaryObjectivesFulfilled == secondaryObjectivesToFulfill) 
		{
			mop.objective.Fulfilled = true;
		}
	}
}
