/*
 * Marks the linked objective fulfilled from the shed's store event, in one of two modes. Tagged
 * mode waits until every object registered through TagObjectAsAnObjective has been stored. Any
 * mode waits until amountToLoad objects of objectType have been stored. The count is reset on each
 * enable, while the tagged list is kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveDynamicObjectToShed : MonoBehaviour
{
    public enum ObjectiveDynamicObjectToShedType
    {
        ODOTST_ANY,
        ODOTST_TAGGED_ONLY
    }

#pragma warning disable
    /*  Variable: mop
	    Mission objective proxy.
    */
    public MissionObjectiveProxy mop;
    VR_GameSystem gs;

    public ObjectiveDynamicObjectToShedType type;

    public DynamicObject.DynamicObjectType objectType;

    [Tooltip("The amount of dynamic objects to load. Works only in ODOTST_ANY mode.")]
    public int amountToLoad;

#pragma warning restore
    int currentAmount;

    /// <summary>
    /// Objects still waiting to be stored in tagged mode.
    /// </summary>
    List<DynamicObject> taggedObjects = new List<DynamicObject>();

    public void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }

        VR_GameSystem.Inst.GC.shed.OnObjectStore.AddListener(ObjectAddedToShed);
        // Reset on each enable, then lowered by one for each matching store.
        currentAmount = amountToLoad;
    }

    public void OnDisable()
    {
        if (gs != null)
        {
            VR_GameSystem.Inst.GC.shed.OnObjectStore.RemoveListener(ObjectAddedToShed);
        }
    }

    /// <summary>
    /// An object added twice has to be stored twice, because each store removes only one entry.
    /// </summary>
    public void TagObjectAsAnObjective(DynamicObject dobj)
    {
        taggedObjects.Add(dobj);
    }

    void ObjectAddedToShed(DynamicObject dobj)
    {
        if(type == ObjectiveDynamicObjectToShedType.ODOTST_TAGGED_ONLY)
        {
            // Check if tagged objects
            foreach(DynamicObject od in taggedObjects)
            {
                if(dobj.Equals(od))
                {
                    // The break right after Remove stops the foreach from going on over the
                    // changed list, which would throw.
                    taggedObjects.Remove(dobj);
                    break;
                }
            }

            // Checked on every store in tagged mode, even a store of an untagged object. If the
            // list is empty from the start, the first store fulfils the objective.
            if (taggedObjects.Count == 0)
            {
                mop.objective.Fulfilled = true;
            }

        }else
        {
            if (dobj.type == objectType)
            {
                currentAmount--;

                // Example: amountToLoad 3 fulfils the objective on the third matching store;
                // amountToLoad 0 fulfils it on the first.
                if (currentAmount <= 0)
                {
                    mop.objective.Fulfilled = true;
                }
            }
        }     
    }
}
