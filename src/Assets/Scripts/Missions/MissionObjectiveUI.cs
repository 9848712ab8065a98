/*
 * Shows one objective in the mission UI. Assigning Objective moves the event subscriptions from
 * the old objective to the new one. It then shows the new objective's description and a localized
 * type label from the language table. The fulfil and fail handlers tint the image green or red and
 * activate the matching marker. OnDestroy unsubscribes so the objective no longer calls into a
 * destroyed UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionObjectiveUI : MonoBehaviour
{
    public RectTransform rectTransform;
    public Text objectiveDescription;

    public Text typeText;

    public Image objectiveImage;
    public GameObject languageSystem;

    private MissionObjective objective;

    public MissionObjective Objective
    {
        get { return objective; }
        set
        {
            // Looks up the language object on every assignment, even one that leaves the objective
            // unchanged.
            languageSystem = GameObject.Find("Languages");
            if (objective != value)
            {
                if (objective != null)
                {
                    RemoveListeners();
                }

                objective = value;

                if (objective != null)
                {
                    AddListeners();
                    // Copies the description at assignment time; later edits to description show
                    // only after a fresh assignment.
                    objectiveDescription.text = value.description;

                    switch (objective.type)
                    {
                        case MissionObjective.ObjectiveType.OT_PRIMARY:
                            // Each type reads a fixed second index of the grid for the current
                            // language code; a type outside these three cases leaves typeText
                            // unchanged.
                            typeText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 51];
                            break;
                        case MissionObjective.ObjectiveType.OT_SECONDARY:
                            typeText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 52];
                            break;
                        case MissionObjective.ObjectiveType.OT_PREMIUM:
                            typeText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 53];
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Activated by OnObjectiveFulfilled and OnObjectiveFailed respectively; this class never
    /// deactivates them or resets the colour.
    /// </summary>
    public GameObject zaliczony;
    public GameObject niezaliczony;

    private void OnDestroy()
    {
        // Unsubscribes from the objective's events when this UI is destroyed.
        if (objective != null)
        {
            RemoveListeners();
        }
    }

    private void AddListeners()
    {
        objective.OnObjectiveFulfilled.AddListener(OnObjectiveFulfilled);
        objective.OnObjectiveFailed.AddListener(OnObjectiveFailed);
    }

    private void RemoveListeners()
    {
        objective.OnObjectiveFulfilled.RemoveListener(OnObjectiveFulfilled);
        objective.OnObjectiveFailed.RemoveListener(OnObjectiveFailed);
    }

    public void OnObjectiveFulfilled(MissionObjective obj)
    {
        objectiveImage.color = Color.green;
        zaliczony.SetActive(true);
    }

    public void OnObjectiveFailed(MissionObjective obj)
    {
        objectiveImage.color = Color.red;
        niezaliczony.SetActive(true);
    }
}
