/*
 * While enabled, marks the linked objective fulfilled on any global tree-bug event, whichever tree
 * raised it.
 */
using UnityEngine;

public class ObjectiveBugSpray : MonoBehaviour
{
#pragma warning disable
    public MissionObjectiveProxy mop;
#pragma warning restore

    VR_GameSystem gs;
    public void OnEnable()
    {
        // The game system reference is cached once and reused on later enables.
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }

        gs.Events.OnGameTreeBug.AddListener(OnTreeBugSpray);
    }

    public void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnGameTreeBug.RemoveListener(OnTreeBugSpray);
        }
    }

    public void OnTreeBugSpray(GameTree tree)
    {
        mop.objective.Fulfilled = true;
    }
}
