/*
 * Counts loads and unloads of one object type through global events. It marks the linked objective
 * fulfilled when the number of objects left to load reaches zero.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveAttachmentContentChecker : MonoBehaviour
{
#pragma warning disable
    public MissionObjectiveProxy mop;
    public DynamicObject.DynamicObjectType type;
#pragma warning restore

    VR_GameSystem gs;

    /// <summary>
    /// Starts at 8 unless set in the Inspector. A matching load lowers it by one and a matching
    /// unload raises it by one.
    /// </summary>
    public int ObjectsLeftToLoad = 8;

    private void OnEnable()
    {
        gs = VR_GameSystem.Inst;
        gs.Events.OnObjectLoad.AddListener(OnObjectLoad);
        gs.Events.OnObjectUnload.AddListener(OnObjectUnload);
    }

    private void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnObjectLoad.RemoveListener(OnObjectLoad);
            gs.Events.OnObjectUnload.RemoveListener(OnObjectUnload);
        }
    }

    public void OnObjectLoad(ObjectEventInfo oei)
    {
        if (oei.ofp.owner.type == type)
        {
            ObjectsLeftToLoad--;
        }

        // Checked on every load, matching or not. Example: starting from 8, eight matching loads
        // reach 0. Two unloads after that bring it back to 2, but Fulfilled stays set.
        if (ObjectsLeftToLoad == 0)
        {
            mop.objective.Fulfilled = true;
        }
    }

    public void OnObjectUnload(ObjectEventInfo oei)
    {
        if (oei.ofp.owner.type == type)
        {
            ObjectsLeftToLoad++;
        }
    }
}
