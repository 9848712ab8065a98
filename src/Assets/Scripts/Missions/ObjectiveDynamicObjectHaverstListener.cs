/*
 * While enabled, listens to the global harvest event and filters it by a list of accepted object
 * types. Each accepted object is raised again on this component's own event. In the amount mode,
 * the objective is marked fulfilled once enough objects have been harvested. In proxy-only mode,
 * the event is only relayed and nothing is counted.
 */
using UnityEngine;
using VR.Events;

public class ObjectiveDynamicObjectHaverstListener : MonoBehaviour
{
    public enum ObjectiveDynamicObjectHaverstListenerType
    {
        ODOHLT_PROXY_ONLY,
        ODOHLT_FULFULL_ON_AMOUNT
    }

#pragma warning disable
    /*  Variable: mop
        Mission objective proxy.
    */
    public MissionObjectiveProxy mop;

    /// <summary>
    /// An empty array accepts no object.
    /// </summary>
    public DynamicObject.DynamicObjectType[] objectTypes;

    public ObjectiveDynamicObjectHaverstListenerType objectiveType;
#pragma warning restore

    VR_GameSystem gs;
#pragma warning disable
    public int targetAmount;
#pragma warning restore
    /// <summary>
    /// Not reset on enable, so the count carries over when the component is re-enabled.
    /// </summary>
    int currentAmount;

    public DynamicObjectEvent OnObjectHaversted;
    private void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }

        gs.Events.OnObjectHaversted.AddListener(OnObjectHaverstedE);
    }

    private void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnObjectHaversted.RemoveListener(OnObjectHaverstedE);
        }
    }

    private bool CheckIfObjectTypeIsAccepted(DynamicObject obj)
    {
        foreach(DynamicObject.DynamicObjectType dot in objectTypes)
        {
            if(dot == obj.type)
            {
                return true;
            }
        }

        return false;
    }

    void OnObjectHaverstedE(DynamicObject obj)
    {
        if (!CheckIfObjectTypeIsAccepted(obj))
        {
            return;
        }

        // The event is relayed before counting, so listeners see every accepted object in both
        // modes.
        OnObjectHaversted.SafeInvoke(obj);

        if (objectiveType == ObjectiveDynamicObjectHaverstListenerType.ODOHLT_FULFULL_ON_AMOUNT)
        {
            currentAmount++;
            // Example: with targetAmount 3, the third accepted harvest fulfils the objective, and
            // each later one sets it again.
            if (currentAmount >= targetAmount)
            {
                mop.objective.Fulfilled = true;
            }
        }
    }
}
