/*
 * Publishes this object's transform as the shared parent for target vehicles while enabled. On
 * disable it clears that slot only if no other object has taken it since.
 */
using UnityEngine;

public class TargetVehicleParent : MonoBehaviour
{
    VR_GameSystem gs;
    void OnEnable()
    {
        if (gs == null)
            gs = VR_GameSystem.Inst;

        gs.GC.vehicles.TargetVehicleParent = transform;
    }

    void OnDisable()
    {
        if (gs!= null && gs.GC.vehicles.TargetVehicleParent == transform)
            gs.GC.vehicles.TargetVehicleParent = null;
    }
}
