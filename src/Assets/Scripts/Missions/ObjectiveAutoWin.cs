using UnityEngine;
using UnityEngine.Events;

public class ObjectiveAutoWin : MonoBehaviour
{
#pragma warnings disable
    public MissionObjectiveProxy mop;
#pragma warnings restore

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
