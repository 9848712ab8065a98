/*
 * While enabled, listens to the global vehicle-attach event and marks the linked objective
 * fulfilled when the attached vehicle has the configured type.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveAttachmentChecker : MonoBehaviour
{
#pragma warning disable
    public MissionObjectiveProxy mop;
    public Vehicle.VehicleType type;
#pragma warning restore

    VR_GameSystem gs;

    private void OnEnable()
    {
        gs = VR_GameSystem.Inst;
        gs.Events.OnVehicleAttach.AddListener(OnVehicleAttach);
    }

    private void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnVehicleAttach.RemoveListener(OnVehicleAttach);
        }
    }

    public void OnVehicleAttach(AttachmentEventInfo aei)
    {
        // Any matching attach sets Fulfilled again, even if it is already set.
        if (aei.attachment.vehicle.type == type)
        {
            mop.objective.Fulfilled = true;
        }
    }
}
