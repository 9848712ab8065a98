/*
 * Represents one mission as a set of objectives and tracks when all of its primary objectives are
 * fulfilled. StartMission resets each objective, subscribes to its fulfil and fail events, and
 * starts it. Each fulfilled primary objective raises a counter, and when the counter reaches the
 * primary total the mission is marked Done and saved to PlayerPrefsX under the title plus the
 * current slot. StopMission unsubscribes and stops the objectives. Two seconds after Start,
 * objective descriptions are replaced with strings from a language table.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class Mission : MonoBehaviour
{
    public string missionTitle;

    /// <summary>
    /// 1-based position in the owning MissionFarm's list, set by MissionFarm.OnEnable.
    /// </summary>
    [HideInInspector]
    public int number;

    [TextArea(5, 10)]
    public string missionDescription;

    public MissionObjective[] objectives;

    private bool inProgress = false;

    public bool InProgress
    {
        get { return inProgress; }
        private set { inProgress = value; }
    }

    bool isDone = false;
    /// <summary>
    /// Assigning false is ignored. Each true assignment saves the flag and fires onMissionDone,
    /// even when the mission is already done.
    /// </summary>
    public bool Done
    {
        get { return isDone; }
        set
        {
            if (value)
            {
                isDone = value;
                PlayerPrefsX.SetBool(missionTitle + VR_GameSystem.Inst.currentSlot, isDone);
                onMissionDone.SafeInvoke(this);
            }
        }
    }

    public MissionEvent onMissionStart;
    public MissionEvent onMissionStop;
    public MissionEvent onMissionDone;

    private int primaryObjectives = 0;
    private int primaryObjectivesFulfilled = 0;

    void Start()
    {
        languageSystem = GameObject.Find("Languages");
        // Invoke finds the method by name, so the string must match Tlumacz exactly.
        Invoke("Tlumacz", 2f);
    }


    void Awake()
    {
        // Links each objective back to this mission during Awake.
        foreach (MissionObjective mo in objectives)
        {
            mo.owner = this;
        }
    }


    public int numerMisji;
    public GameObject languageSystem;
    void Tlumacz()
    {
        // Example: with numerMisji 1 and r the value at index 0 of wierszeTytulowMisji, objective
        // 1 reads row r+2 and objective 2 reads row r+3, both with the current language code.
        for (int i = 1; i <= objectives.Length; i++)
        {
            objectives[i - 1].description = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, languageSystem.GetComponent<Language>().wierszeTytulowMisji[numerMisji-1] + 1 + i];
        }
    }

    public void LoadStatus()
    {
        // The key is title plus slot, so missions with the same title share saved state.
        isDone = PlayerPrefsX.GetBool(missionTitle + VR_GameSystem.Inst.currentSlot);
    }

    public void SaveStatus()
    {
        // Always writes true, whatever isDone holds.
        PlayerPrefsX.SetBool(missionTitle + VR_GameSystem.Inst.currentSlot, true);
    }

    private void StartObjectives()
    {
        bool anyPrimary = false;
        primaryObjectives = 0;
        primaryObjectivesFulfilled = 0;

        foreach (MissionObjective mo in objectives)
        {
            // The primary total is counted up front, and OnPrimaryFulfilled compares its counter
            // against it.
            if (mo.type == MissionObjective.ObjectiveType.OT_PRIMARY) ++primaryObjectives;
        }

        foreach (MissionObjective mo in objectives)
        {
            if (mo.type == MissionObjective.ObjectiveType.OT_PRIMARY)
            {
                anyPrimary = true;
                mo.OnObjectiveFulfilled.AddListener(OnPrimaryFulfilled);
            }
            else
            {
                mo.OnObjectiveFulfilled.AddListener(OnObjectiveFulfilled);
            }
            // Failures of any objective type play the failure sound.
            mo.OnObjectiveFailed.AddListener(OnObjectiveFailed);

            mo.StartObjective();
        }

        // With no primaries, nothing subscribes OnPrimaryFulfilled, so this path never sets Done.
        if (!anyPrimary)
        {
            Debug.LogWarning("[Mission] " + missionTitle + " mission has no primary objective! It requires at least one. The current mission is not winnable.");
        }

    }
    public void RestartObjectives()
    {
        foreach (MissionObjective mo in objectives)
        {

            // Resetting a fulfilled objective fires its OnObjectiveUnfulfilled; an objective that
            // is already unfulfilled does nothing.
            mo.Fulfilled = false;
        }
    }
    public void StartMission()
    {
        RestartObjectives();
        StartObjectives();
        inProgress = true;
        onMissionStart.SafeInvoke(this);
    }

    private void OnObjectiveFailed(MissionObjective mo)
    {
        VR_GameSystem.Inst.missions.PlaySound(MissionSystem.MissionSoundType.MST_OBJECTIVE_FAILED);
    }

    private void OnObjectiveFulfilled(MissionObjective mo)
    {
        VR_GameSystem.Inst.missions.PlaySound(MissionSystem.MissionSoundType.MST_OBJECTIVE_DONE);
    }

    private void OnPrimaryFulfilled(MissionObjective mo)
    {
        ++primaryObjectivesFulfilled;

        // Example: with 3 primaries, the first two play the objective-done sound and the third
        // plays mission-done and sets Done.
        if (primaryObjectivesFulfilled == primaryObjectives)
        {
            VR_GameSystem.Inst.missions.PlaySound(MissionSystem.MissionSoundType.MST_MISSION_DONE);
            Debug.Log("[Mission] Congratulations! You've won.");
            // Done = true already saves true; SaveStatus then writes the same key again.
            Done = true;
            SaveStatus();
        }
        else
        {
            VR_GameSystem.Inst.missions.PlaySound(MissionSystem.MissionSoundType.MST_OBJECTIVE_DONE);
        }
    }

    public void StopMission()
    {
        // Calls made while the mission is not in progress do nothing.
        if (inProgress)
        {
            inProgress = false;
            if (onMissionStop != null)
            {
                onMissionStop.Invoke(this);
            }

            foreach (MissionObjective mo in objectives)
            {
                if (mo.type == MissionObjective.ObjectiveType.OT_PRIMARY)
                {
                    mo.OnObjectiveFulfilled.RemoveListener(OnPrimaryFulfilled);
                }
                else
                {
                    mo.OnObjectiveFulfilled.RemoveListener(OnObjectiveFulfilled);
                }
                mo.OnObjectiveFailed.RemoveListener(OnObjectiveFailed);
                mo.StopObjective();
            }
        }
    }
}
/// <summary>
/// A concrete serializable subclass, so Unity can serialize the Mission-argument events and show
/// them in the inspector.
/// </summary>
[Serializable]
public class MissionEvent : UnityEvent<Mission>
{
}
