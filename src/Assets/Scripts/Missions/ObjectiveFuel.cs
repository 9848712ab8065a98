/*
 * Marks the objective fulfilled once fuel is at or above targetFuel. It checks right away on
 * enable and then on each fuel-change event.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveFuel : MonoBehaviour
{
#pragma warning disable
    public MissionObjectiveProxy mop;

    public float targetFuel;
#pragma warning restore

    VR_GameSystem gs;

    void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }

        gs.Events.OnFuelChange.AddListener(OnFuelChange);
        // The immediate check covers fuel that already meets the target, without waiting for a
        // change.
        OnFuelChange(gs.stats.Fuel);
    }

    void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnFuelChange.RemoveListener(OnFuelChange);
        }
    }

    void OnFuelChange(float value)
    {
        if (value >= targetFuel)
        {
            mop.objective.Fulfilled = true;
        }
    }
}
