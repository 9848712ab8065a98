/*
 * A carousel for picking a farm by index, from 0 to farmsAmount minus 1. Each move shows the
 * selected farm's animator, its localized name, and either the play button or the unavailable
 * button, depending on the farm's availability flag. Play hands the index to FarmWindow and then
 * raises OnPlay. Start checks the configuration and disables the script on any mismatch. Only a
 * passing check sets initialized, which lets later OnEnable calls refresh the display.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FarmSelectionMenuUI : MonoBehaviour
{
    public GameObject klawiszPlayFarm;
    public GameObject klawiszNiedostepne;

    public GameObject background;

    int currentFarm;
    int farmsAmount;

    [SerializeField]
    FarmWindow farmWindow;

    MissionFarm farm;
    [SerializeField]
    Animator[] farmAnimators;
    [SerializeField]
    Text farmNameText;

    [SerializeField]
    private UnityEvent OnPlay;

    bool initialized = false; //used to fend off quick changes in OnEnable

    public GameObject languageSystem;


    /// <summary>
    /// Every check runs before the early return, so all configuration problems are logged at once.
    /// </summary>
    void Start()
    {
        farmsAmount = VR_GameSystem.Inst.missions.FarmsAmount;

        if (farmsAmount == 0)
        {
            Debug.LogWarning("[FarmSelectionMenuUI] : farms amount is 0, while at least 1 is required for the script to work! Disabling script.");
            enabled = false;
        }
        // The farm index is used directly into farmAnimators, so exactly one animator per farm is
        // required.
        if (farmAnimators.Length != farmsAmount)
        {
            Debug.LogWarning("[FarmSelectionMenuUI] : amount of farmAnimators is not equal to farmsAmount! Disabling script.");
            enabled = false;
        }
        if (farmWindow == null)
        {
            Debug.LogWarning("[FarmSelectionMenuUI] : Missing assignment for the FarmWindow object in the inspector! Disabling script.");
            enabled = false;
        }
        if (!enabled)
            return;
        initialized = true;
        UpdateFarmUIInformation();
    }

    private void OnEnable()
    {
        background.SetActive(true);
        // On first activation OnEnable runs before Start, so the refresh is left to Start;
        // re-enabling afterwards refreshes here.
        if (initialized)
            UpdateFarmUIInformation();
    }


    public void Play()
    {
        farmWindow.SetFarm(currentFarm);
        OnPlay.SafeInvoke();
    }
    public void NextFarm()
    {
        // Clamps instead of wrapping: with 3 farms, NextFarm on index 2 stays on 2.
        currentFarm++;
        if (currentFarm >= farmsAmount)
        {
            currentFarm = farmsAmount - 1;
        }
        UpdateFarmUIInformation();
    }
    public void PreviousFarm()
    {
        currentFarm--;
        if (currentFarm < 0)
        {
            currentFarm = 0;
        }
        UpdateFarmUIInformation();
    }

    void UpdateFarmUIInformation()
    {
        farm = VR_GameSystem.Inst.missions.GetFarm(currentFarm);

        // The name comes from the grid cell picked by the current language code and currentFarm +
        // 25, so farm 0 reads entry 25.
        farmNameText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, currentFarm + 25];

        // Hiding every animator first leaves only the selected farm visible.
        foreach(Animator anim in farmAnimators)
        {
            anim.SetBool("visible", false);
        }
        farmAnimators[currentFarm].SetBool("visible", true);

   

        if (farm.available == false)
        {
            klawiszPlayFarm.SetActive(false);
            klawiszNiedostepne.SetActive(true);
        }

        if (farm.available == true)
        {
            klawiszPlayFarm.SetActive(true);
            klawiszNiedostepne.SetActive(false);
        }

    }
}
