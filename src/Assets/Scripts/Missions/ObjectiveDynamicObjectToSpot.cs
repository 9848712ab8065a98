/*
 * Holds a mission objective proxy and a set of target transforms, and caches the game system
 * reference when enabled.
 */
using UnityEngine;

public class ObjectiveDynamicObjectToSpot : MonoBehaviour
{
#pragma warning disable
    /*  Variable: mop
    	Mission objective proxy.
    */
    public MissionObjectiveProxy mop;
    VR_GameSystem gs;
    /*  Variable: targets
        Target Transforms.
    */
    public Transform[] targets;
#pragma warning restore
    public void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }
    }

    public void OnDisable()
    {

    }
}
