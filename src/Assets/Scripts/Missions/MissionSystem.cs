/*
 * Holds the mission farms and the currently running mission, and plays the mission feedback
 * sounds. On Start, each farm loads its saved mission status. StartMission and StopMission forward
 * the call to the current mission and then raise the global start or end event with it, so a
 * mission must be assigned through CurrentMission first. GetFarm looks up farms by array index and
 * logs an error instead of throwing when the index is past the end.
 */
using UnityEngine;

public class MissionSystem : MonoBehaviour
{
    /// <summary>
    /// Chooses which serialized clip PlaySound uses.
    /// </summary>
    public enum MissionSoundType
    {
        MST_OBJECTIVE_DONE = 0,
        MST_OBJECTIVE_FAILED,
        MST_MISSION_DONE
    }
#pragma warning disable
    [SerializeField]
    MissionFarm[] farms;

    private MissionFarm currentFarm;

    public Mission currentMission;

    [SerializeField]
    AudioClip objectiveDoneClip;

    [SerializeField]
    AudioClip objectiveFailedClip;

    [SerializeField]
    AudioClip missionDoneClip;

    /// <summary>
    /// This class invokes none of these events. StartMission and StopMission raise the global
    /// events on VR_GameSystem instead.
    /// </summary>
    public MissionEvent onMissionStart, onMissionStop, onMissionDone;
#pragma warning restore

    #region Properties

    /*  Property: CurrentMission
		Returns the current mission.
	*/
    public Mission CurrentMission
    {
        get
        {
            return currentMission;
        }
        set
        {
            currentMission = value;
        }
    }
    #endregion
    /*	
        Property: FarmAmount
        Returns the amount of farms.
    */
    public int FarmsAmount
    {
        get
        {
            return farms.Length;
        }
    }

    /*	
        Property: CurrentFarm
        Current farm.
    */
    public MissionFarm CurrentFarm
    {
        get
        {
            return currentFarm;
        }

        set
        {
            currentFarm = value;
        }
    }
    /*	Method: StartMission
		Starts up the mission (to be used after mission is created)
	*/
    public void StartMission()
    {
        // A null currentMission throws here. Listeners receive the mission only after its own
        // StartMission has run.
        currentMission.StartMission();
        VR_GameSystem.Inst.Events.OnMissionStart.SafeInvoke(currentMission);
    }

    /*	Method: StopMission
		Stops up the mission (to be used after mission is created)
	*/
    public void StopMission()
    {
        // Same order as StartMission: the mission stops first, and then the end event is raised.
        currentMission.StopMission();
        VR_GameSystem.Inst.Events.OnMissionEnd.SafeInvoke(currentMission);
    }

    public void Start()
    {
        LoadFarmsStatus();
    }

    public void LoadFarmsStatus()
    {
        foreach (MissionFarm mf in farms)
        {
            mf.LoadMissionsStatus();
        }
    }
    /*  Method: GetFarm
        Returns the farm of a given ID.
        Parameters:
            id - ID
    */
    public MissionFarm GetFarm(int id)
    {
        // Example: with 3 farms, id 5 logs an error and returns null. An in-range slot that holds
        // null is logged and then returned as null.
        if (farms.Length > id)
        {
            if (farms[id] == null)
            {
                Debug.LogError("[MissionSystem] Can't get farm of id " + id + ". It doesn't exist.");
            }

            return farms[id];
        }
        else
        {
            Debug.LogError("[MissionSystem] Can't get farm of id " + id + ". It doesn't exist.");
        }

        return null;
    }

    public void PlaySound(MissionSoundType type)
    {
        // Any value outside the three named cases plays nothing.
        switch(type)
        {
            case MissionSoundType.MST_OBJECTIVE_DONE:
                {
                    VR_GameSystem.Inst.Audio.Play(objectiveDoneClip);
                    break;
                }

            case MissionSoundType.MST_OBJECTIVE_FAILED:
                {
                    VR_GameSystem.Inst.Audio.Play(objectiveFailedClip);
                    break;
                }

            case MissionSoundType.MST_MISSION_DONE:
                {
                    VR_GameSystem.Inst.Audio.Play(missionDoneClip);
                    break;
                }
        }
    }
}
