/*
 * Builds a vertical list of a mission's objectives under the content transform. Primary objectives
 * come first, then secondary, then premium. A separator is added before the primary group every
 * time, and before each other group only if it is not empty. Each element is placed at the running
 * offset currentY, and the offset then grows by that element's height, so CleanUp must reset the
 * offset before a rebuild. Enabling the panel rebuilds the list from the game system's current
 * mission, and Open and Close only toggle the content object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionPanel : MonoBehaviour
{
#pragma warning disable
    [SerializeField]
    private RectTransform content;

    [SerializeField]
    private MissionObjectiveUI objectivePrefab;

    [SerializeField]
    private MissionSeparatorUI separatorPrefab;
#pragma warning restore

    /// <summary>
    /// Downward offset for the next element, in content-local units; it only grows until CleanUp
    /// resets it to zero.
    /// </summary>
    float currentY;

    public void OnEnable()
    {
        if (VR_GameSystem.Inst.missions.CurrentMission != null)
        {
            CreateMissionUI(VR_GameSystem.Inst.missions.CurrentMission);
        }
    }

    public void CleanUp()
    {
        currentY = 0.0f;
        // Destroy is deferred until the end of the frame, so old children still exist while new
        // ones are added. Placement depends on currentY, not on the child count.
        foreach (Transform t in content.transform)
        {
            Destroy(t.gameObject);
        }
    }

    public void CreateMissionUI(Mission mission)
    {
        CleanUp();

        List<MissionObjective> primary = new List<MissionObjective>();
        List<MissionObjective> secondary = new List<MissionObjective>();
        List<MissionObjective> premium = new List<MissionObjective>();

        // An objective whose type matches none of the three cases falls through the switch and is
        // not shown.
        for (int i = 0; i < mission.objectives.Length; i++)
        {
            switch (mission.objectives[i].type)
            {
                case MissionObjective.ObjectiveType.OT_PRIMARY:
                    {
                        primary.Add(mission.objectives[i]);
                        break;
                    }
                case MissionObjective.ObjectiveType.OT_SECONDARY:
                    {
                        secondary.Add(mission.objectives[i]);

                        break;
                    }

                case MissionObjective.ObjectiveType.OT_PREMIUM:
                    {
                        premium.Add(mission.objectives[i]);
                        break;
                    }
            }
        }

        // This is only logged; the panel still builds, leaving an empty primary section under its
        // separator.
        if (primary.Count == 0)
        {
            Debug.LogError("[MissionPanel] There are no primary objectives!", this);
        }

        AddSeparator();

        // Primary
        foreach (MissionObjective mo in primary)
        {
            // AddObjective places the row using its height from before Objective is assigned.
            MissionObjectiveUI moUI = AddObjective();
            moUI.Objective = mo;
        }

        // Secondary
        if (secondary.Count > 0)
        {
            AddSeparator();
            foreach (MissionObjective mo in secondary)
            {
                MissionObjectiveUI moUI = AddObjective();
                moUI.Objective = mo;
            }
        }

        // Premium
        if (premium.Count > 0)
        {
            AddSeparator();
            foreach (MissionObjective mo in premium)
            {
                MissionObjectiveUI moUI = AddObjective();
                moUI.Objective = mo;
            }
        }

    }

    /*	Method: AddObjective
		Adds a new objective.
	*/
    public MissionObjectiveUI AddObjective()
    {
        // Example: with currentY at 30 and a row 50 high, the row is anchored at y -30 and
        // currentY becomes 80. SetParent with false keeps the prefab's local layout instead of its
        // world position.
        MissionObjectiveUI newMission = Instantiate(objectivePrefab);
        newMission.rectTransform.SetParent(content.transform, false);
        newMission.rectTransform.anchoredPosition = new Vector2(0.0f, -currentY);
        currentY += newMission.rectTransform.rect.height;
        return newMission;
    }

    /// <summary>
    /// Uses the same placement rule as AddObjective, but the separator is not returned to the
    /// caller.
    /// </summary>
    public void AddSeparator()
    {
        MissionSeparatorUI separator = Instantiate(separatorPrefab);
        separator.rectTransform.SetParent(content.transform, false);
        separator.rectTransform.anchoredPosition = new Vector2(0.0f, -currentY);
        currentY += separator.rectTransform.rect.height;
    }

    public void Open()
    {
        content.gameObject.SetActive(true);
    }

    public void Close()
    {
        content.gameObject.SetActive(false);
    }
}
