/*
 * Shows plow quality, water, fertilization, crops and bug levels for the farm field the player
 * stands in. While enabled, it listens to the game's enter-farm and leave-farm events. Entering
 * stores the field, shows the panel and starts a repeating UpdatePanel call. Leaving clears the
 * field, hides the panel and cancels the repetition.
 */
using UnityEngine;
using UnityEngine.UI;

public class FarmFieldStatus : MonoBehaviour {
    [SerializeField]
    [Tooltip("Update occurs after this number of seconds.")]
    float updateTimer;
    [Tooltip("A gameobject that should be enabled when player is in the TreeArea bounds.")]
    [SerializeField]
    GameObject FarmFieldAreaUI;
    FarmField farmField;

    public PanelItemInfo plowQualityInfo;
    public PanelItemInfo waterInfo;
    public PanelItemInfo fertilizationInfo;
    public PanelItemInfo cropsInfo;
    public PanelItemInfo bugInfo;

    private bool show = false;
    private float currentTime;
    
    VR_GameSystem gs;

    [SerializeField]
    float updateTime = 0.5f;

    private void OnEnable() {
        show = false;
        if (gs == null) {
            gs = VR_GameSystem.Inst;
        }
        gs.Events.OnPlayerEnterFarm.AddListener(EnableUI);
        gs.Events.OnPlayerLeaveFarm.AddListener(DisableUI);
    }

    /// <summary>
    /// The reference is cached only in OnEnable, so the null check covers the case where OnEnable
    /// never completed.
    /// </summary>
    private void OnDisable() {
        if (gs != null) {
            gs.Events.OnPlayerEnterFarm.RemoveListener(EnableUI);
            gs.Events.OnPlayerLeaveFarm.RemoveListener(DisableUI);
        }
    }
    void EnableUI(FarmField field) {
        // The activeSelf guard keeps a second enter event from starting a second repeating update.
        if (!FarmFieldAreaUI.activeSelf) {
            farmField = field;
            FarmFieldAreaUI.SetActive(true);
            // Runs UpdatePanel at once, then every updateTimer seconds. The method is looked up by
            // name, so renaming it breaks this silently.
            InvokeRepeating("UpdatePanel", 0, updateTimer);
        }
    }
    void DisableUI(FarmField area) {
        if (FarmFieldAreaUI.activeSelf) {
            farmField = null;
            FarmFieldAreaUI.SetActive(false);
            // Cancels every Invoke on this behaviour, not only UpdatePanel.
            CancelInvoke();
        }
    }

    /// <summary>
    /// Depends on farmField, which EnableUI sets before the repetition starts and DisableUI clears
    /// only after cancelling it.
    /// </summary>
    private void UpdatePanel() {
        plowQualityInfo.SetValue(farmField.PlowQuality);
        waterInfo.SetValue(farmField.Water);
        fertilizationInfo.SetValue(farmField.Fertilization);
        cropsInfo.SetValue(farmField.Crops);
        bugInfo.SetValue(farmField.Bugs);

    }

}
