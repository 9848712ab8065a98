/*
 * Keeps a count that Add and Remove change by one, each with an optional sound. It marks the
 * objective fulfilled whenever the count equals targetAmount. ConnectProxy links
 * ObjectiveCounterProxy components so that other objects can drive the count.
 */
using UnityEngine;

public class ObjectiveCounter : MonoBehaviour
{
#pragma warning disable
    public MissionObjectiveProxy mop;

    public AudioClip addSound, removeSound;

    public int targetAmount;
#pragma warning restore

    int currentAmount;

    public void Add()
    {
        if (addSound != null)
        {
            VR_GameSystem.Inst.Audio.Play(addSound);
        }

        currentAmount++;
        CheckObjective();
    }

    public void Remove()
    {
        if (removeSound != null)
        {
            VR_GameSystem.Inst.Audio.Play(removeSound);
        }
        currentAmount--;
        CheckObjective();
    }

    void CheckObjective()
    {
        // Tested after every change. Example: with a target of 3, the count fulfils the objective
        // on reaching 3 by Add, and also on dropping from 4 to 3 by Remove.
        if (currentAmount == targetAmount)
        {
            mop.objective.Fulfilled = true;
        }
    }

    public void ConnectProxy(GameObject go)
    {
        ObjectiveCounterProxy ocp = go.GetComponent<ObjectiveCounterProxy>();
        if (ocp == null)
        {
            // If the object has no proxy component, nothing is linked.
            Debug.LogWarning("[ObjectiveCounter] can't connect counter proxy, it doesn't exist on the [" + go.name + "] object!.");
            return;
        }

        ocp.owner = this;
    }

    public void ConnectProxy(ObjectiveCounterProxy ocp)
    {
        ocp.owner = this;
    }
}
