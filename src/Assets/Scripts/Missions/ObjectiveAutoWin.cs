/*
 * Marks the linked objective fulfilled one second after the component is enabled. Disabling it
 * before then cancels the pending call.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveAutoWin : MonoBehaviour
{
#pragma warning disable
    public MissionObjectiveProxy mop;
#pragma warning restore

    VR_GameSystem gs;

    void OnEnable()
    {
        Invoke("Win", 1.0f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void Win()
    {
        mop.objective.Fulfilled = true;
    }
}
