/*
 * Marks the linked objective fulfilled once cash reaches targetCash, checking on each cash-change
 * event.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveCash : MonoBehaviour
{
#pragma warning disable
    public MissionObjectiveProxy mop;

    public float targetCash;
#pragma warning restore

    VR_GameSystem gs;

	void OnEnable ()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }
		
        gs.Events.OnCashChange.AddListener(OnCashChange);
        // An immediate check means cash already at the target fulfils the objective on enable,
        // without waiting for a change.
        OnCashChange(gs.stats.Cash);
	}

    private void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnCashChange.RemoveListener(OnCashChange);
        }
    }

    void OnCashChange(int value)
    {
        // Compares an int value with a float target. Example: a target of 99.5 needs cash of 100.
        if(value >= targetCash)
        {
            mop.objective.Fulfilled = true;
        }
    }	
}
