/*
 * Counts sales or purchases of one object type and marks the objective fulfilled once targetAmount
 * is reached. The mode decides which global event is subscribed on enable. Disable uses the same
 * test, so it removes the listener for the current mode.
 */
using UnityEngine;
using VR.Events;

public class ObjectiveDynamicObjectToStore : MonoBehaviour
{
    public enum ObjectiveDynamicObjectToStoreType
    {
        ODOTST_SELL,
        ODOTST_BUY
    }
#pragma warning disable
    /*  Variable: mop
        Mission objective proxy.
    */
    public MissionObjectiveProxy mop;

    public int targetAmount;
#pragma warning restore
    /// <summary>
    /// Not reset on enable, so the count carries over when the component is re-enabled.
    /// </summary>
    int currentAmount;

    public DynamicObject.DynamicObjectType objectType;

    VR_GameSystem gs;

    public ObjectiveDynamicObjectToStoreType type;

    private void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }

        // The two named modes exclude each other, so only one event is subscribed.
        if (type == ObjectiveDynamicObjectToStoreType.ODOTST_SELL)
        {
            gs.Events.OnObjectSell.AddListener(OnObjectEvent);
        }

        if (type == ObjectiveDynamicObjectToStoreType.ODOTST_BUY)
        {
            gs.Events.OnObjectPurchase.AddListener(OnObjectEvent);
        }
    }

    private void OnDisable()
    {
        if (gs != null)
        {
            if (type == ObjectiveDynamicObjectToStoreType.ODOTST_SELL)
            {
                gs.Events.OnObjectSell.RemoveListener(OnObjectEvent);
            }

            if (type == ObjectiveDynamicObjectToStoreType.ODOTST_BUY)
            {
                gs.Events.OnObjectPurchase.RemoveListener(OnObjectEvent);
            }
        }
    }

    void OnObjectEvent(DynamicObject obiekt)
    {
        if (obiekt.type == objectType)
        {
            currentAmount++;

            // Example: with targetAmount 2, the second matching event fulfils the objective. With
            // a target of 0, one matching event is still needed.
            if (currentAmount >= targetAmount)
            {
                mop.objective.Fulfilled = true;
            }
        }
    }
}
