/*
 * Models one mission objective as serializable data with events. Setting Available true fires
 * OnObjectiveAvailable and spawns a proxy object under the current level. Setting it false while
 * still unfulfilled counts as failure: it fires OnObjectiveFailed and removes the proxy. Setting
 * Fulfilled true fires OnObjectiveFulfilled, adds cashReward to the player's cash and then stops
 * the objective; setting it false fires OnObjectiveUnfulfilled.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

[Serializable]
public class MissionObjectiveEvent : UnityEvent<MissionObjective>
{
}

[Serializable]
public class MissionObjective
{
    public GameObject gameSystem;
    public string name;
    [TextArea(2, 10)]
    public string description;

    [SerializeField]
    private MissionObjectiveProxy objectiveProxyPrefab;

    private MissionObjectiveProxy currentObjectiveProxy;

    public enum ObjectiveType
    {
        OT_PRIMARY,
        OT_SECONDARY,
        OT_PREMIUM
    }

    public ObjectiveType type;

    [HideInInspector]
    public Mission owner;

    private bool available;
    private bool fulfilled;

    [HideInInspector]
    public MissionObjectiveEvent OnObjectiveAvailable;
    [HideInInspector]
    public MissionObjectiveEvent OnObjectiveFailed;
    [HideInInspector]
    public MissionObjectiveEvent OnObjectiveFulfilled;
    [HideInInspector]
    public MissionObjectiveEvent OnObjectiveUnfulfilled;

    public float cashReward = 1000.0f;

    public MissionObjective()
    {
        available = false;
        fulfilled = false;
    }

    public bool Available
    {
        get { return available; }
        set
        {
            // Only real changes fire events; assigning the current value does nothing.
            if (available != value)
            {
                available = value;
                if (available)
                {
                    OnObjectiveAvailable.SafeInvoke(this);
                    CreateObjectiveProxy();
                }
                else
                {
                    // Turning off an objective that is already fulfilled is not a failure, so no
                    // event fires.
                    if (!fulfilled)
                    {
                        OnObjectiveFailed.SafeInvoke(this);
                        RemoveObjectiveProxy();
                    }
                }
            }
        }
    }

    public void StartObjective()
    {
        Available = true;
    }

    public void StopObjective()
    {
        Available = false;
    }



    public bool Fulfilled
    {
        get { return fulfilled; }
        set
        {
            // Same-value assignments return early, so the events and the reward fire once per
            // change.
            if (fulfilled == value)
            {
                return;
            }

            fulfilled = value;
            if (fulfilled)
            {
                OnObjectiveFulfilled.SafeInvoke(this);
                gameSystem = GameObject.Find("GameSystem");   
                // The cast truncates, so a reward of 1000.7 adds 1000; GameSystem is looked up by
                // name on every fulfilment.
                gameSystem.GetComponent<PlayerStats>().Cash += (int)cashReward;               //Tu jest nadawane

                // fulfilled is already true at this point, so Available = false takes the branch
                // with no failure.
                StopObjective();
            }
            else
            {
                OnObjectiveUnfulfilled.SafeInvoke(this);
            }
        }
    }


    private void CreateObjectiveProxy()
    {
        // Keeps at most one proxy per objective by destroying the existing one before creating
        // another.
        if (currentObjectiveProxy != null)
        {
            RemoveObjectiveProxy();
        }

        currentObjectiveProxy = MonoBehaviour.Instantiate(objectiveProxyPrefab);
        // The proxy is parented under the current level's transform.
        currentObjectiveProxy.transform.parent = VR_GameSystem.Inst.levelLoader.CurrentLevel.transform;
        currentObjectiveProxy.objective = this;
        currentObjectiveProxy.EnableProxy(true);
    }

    private void RemoveObjectiveProxy()
    {
        if (currentObjectiveProxy != null)
        {
            MonoBehaviour.Destroy(currentObjectiveProxy.gameObject);
        }
    }
}
