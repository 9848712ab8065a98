/*
 * Groups the missions of one farm scene with its display images. It numbers the missions, looks
 * them up by zero-based index, and loads saved availability and mission status for the current
 * save slot.
 */
using UnityEngine;

public class MissionFarm : MonoBehaviour
{
    [SerializeField]
    public bool available = false;

    public string sceneName; // Scene that represents this farm

    public string farmName;
    public Sprite farmWideImage;
    public Sprite farmMinimapImage;

    public Mission[] missions;

    private bool initialized = false;

    void OnEnable()
    {
        if (!initialized)
        {
            for (int i = 0; i < missions.Length; ++i)
            {
                // Numbering is 1-based, so missions[0].number is 1.
                missions[i].number = i + 1;
            }
        }
    }

    public Mission GetMission(int id)
    {
        // Ids from 0 to Length-1 index the array; a larger id logs an error and returns null, and
        // a null slot logs an error and also returns null.
        if (missions.Length > id)
        {
            if (missions[id] == null)
            {
                Debug.LogError("[MissionFarm] Can't get mission of id " + id + ". It doesn't exist.");
            }
            return missions[id];
        }
        Debug.LogError("[MissionFarm] Can't return a mission of id " + id + ". It doesn't exist.");
        return null;
    }

    public void ReloadMissions()
    {
        Transform farmTransform = GetComponent<Transform>();
        // Replaces the array with the Mission components on this object and its children, in
        // hierarchy order.
        missions = farmTransform.GetComponentsInChildren<Mission>();

        if (missions.Length > 0)
        {
            Debug.Log("[MissionFarm] : Missions reloaded successfully!");
        }
        else
        {
            Debug.LogWarning("[MissionFarm] : There are no child missions in the MissionFarm gameobject.");
        }
    }

    public void LoadMissionsStatus()
    {
        // Availability can only be switched on here: a farm that is already available stays so,
        // otherwise the flag saved under the object name plus slot decides.
        if(!available)
        {
            available=PlayerPrefsX.GetBool(this.name+VR_GameSystem.Inst.currentSlot);
        }
        foreach (Mission mission in missions)
        {
            mission.LoadStatus();
        }
    }
}
