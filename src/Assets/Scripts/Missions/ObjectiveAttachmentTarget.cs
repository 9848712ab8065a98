/*
 * Trigger zone. When the player enters with an attached vehicle of the configured type, it raises
 * OnObjectiveDone and destroys itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveAttachmentTarget : MonoBehaviour
{
#pragma warning disable
    public UnityEvent OnObjectiveDone;
    public Vehicle.VehicleType type;
#pragma warning restore

    private void CheckVehicle()
    {
        // Entering with nothing attached does nothing, and a later entry checks again.
        if (VR_GameSystem.Inst.Player.attachmentSlot.Attached == null)
        {
            return;
        }

        Vehicle vehicle = VR_GameSystem.Inst.Player.attachmentSlot.Attached.vehicle;
        if (vehicle.type == type)
        {
            OnObjectiveDone.SafeInvoke();
            // Destroying the zone means the event fires only once.
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag(GameObjectTags.Player))
        {
            CheckVehicle();
        }
    }

    private void OnTriggerExit(Collider col)
    {
    }
}
