/*
 * Marks its own objective fulfilled after a set number of the same mission's secondary objectives
 * report that they are fulfilled.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveChecker : MonoBehaviour
{
#pragma warning disable
    public MissionObjectiveProxy mop;
#pragma warning restore

    int secondaryObjectivesFulfilled = 0;
    /*  Variable: secondaryObjectivesToFulfill
        Amount of objectives to call complete to call the mop.
    */
    public int secondaryObjectivesToFulfill = 1;

	void Start ()
    {
		// Runs in Start, so mop.objective and its owner must already be set. Only secondary
		// objectives are subscribed.
		foreach(MissionObjective mo in mop.objective.owner.objectives)
        {
            if (mo.type == MissionObjective.ObjectiveType.OT_SECONDARY)
            {
                mo.OnObjectiveFulfilled.AddListener(OnObjectiveFulfill);
            }
        }
	}

    void OnDestroy()
    {
        // Removes the listener from every objective. This has no effect on objectives that were
        // never subscribed.
        foreach(MissionObjective mo in mop.objective.owner.objectives)
            mo.OnObjectiveFulfilled.RemoveListener(OnObjectiveFulfill);
    }

    void OnObjectiveFulfill(MissionObjective obj)
    {
        secondaryObjectivesFulfilled++;
        // Uses ==, so it fires only at the exact count. With a target of 2, the second fulfilment
        // triggers it and a third does not.
        if (secondaryObjectivesFulfilled == secondaryObjectivesToFulfill)
            mop.objective.Fulfilled = true;
    }
}
