/*
 * Trigger zone. When the player enters with an attached vehicle carrying an object of the
 * configured type, it unloads one such object, destroys it, raises OnObjectiveDone and then
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveDynamicObjectTarget : MonoBehaviour
{
#pragma warning disable
    public UnityEvent OnObjectiveDone;
    public DynamicObject.DynamicObjectType type;
#pragma warning restore

    void TakeObject()
    {
        if (VR_GameSystem.Inst.Player.attachmentSlot.Attached == null)
        {
            return;
        }

        Vehicle vehicle = VR_GameSystem.Inst.Player.attachmentSlot.Attached.vehicle;
        ObjectCarrier oc = vehicle.objectCarrier;
        // Vehicles without an object carrier are ignored.
        if(oc == null)
        {
            return;
        }

        ObjectForPickup ofp = oc.Unload(type);
        // A null result means no object of that type was unloaded, so the zone stays for a later
        // entry.
        if(ofp != null)
        {
            Destroy(ofp.gameObject);
            OnObjectiveDone.SafeInvoke();
            Debug.Log("[ObjectiveDynamicObjectTarget] Objective Done!");
            // Destroying the zone means the event fires at most once.
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag(GameObjectTags.Player))
        {
            Debug.Log("[ObjectiveDynamicObjectTarget] Trailer enter!");
            TakeObject();
        }
    }

    private void OnTriggerExit(Collider col)
    {
    }
}
