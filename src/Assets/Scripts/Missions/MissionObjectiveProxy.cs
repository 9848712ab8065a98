/*
 * Links a spawned scene object back to its objective and shows or hides its content child through
 * EnableProxy.
 */
using UnityEngine;

public class MissionObjectiveProxy : MonoBehaviour
{
    [HideInInspector]
    public MissionObjective objective;

    public GameObject content;

    public void EnableProxy(bool value)
    {
        content.SetActive(value);
    }
}
