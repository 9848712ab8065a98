using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tree-area panel while the player is inside an area. Stats refresh every updateTimer
/// seconds, and the tree count refreshes on each planting.
/// </summary>
public class TreeAreaGUI : MonoBehaviour
{
    //Tree area related to this GUI
    [HideInInspector]
    public TreeArea treeArea; 

    [Tooltip("A gameobject that should be enabled when player is in the TreeArea bounds.")]
    [SerializeField] private GameObject TreeAreaPanelUI;

    //text containing information about amount of trees in the area
    public Text amountText;

    //infos
    public PanelItemInfo bugInfo;
    public PanelItemInfo waterInfo;
    public PanelItemInfo fertilizerInfo;
    public PanelItemInfo fruitInfo;

    [SerializeField]
    [Tooltip("Update occurs after this number of seconds.")]
    float updateTimer;
    int currentUpdateTicks;

    VR_GameSystem gs;

    private void OnEnable()
    {
        if(gs == null)
        {
            gs = VR_GameSystem.Inst;
        }
        gs.Events.OnPlayerEnterTreeArea.AddListener(EnableUI);
        gs.Events.OnPlayerLeaveTreeArea.AddListener(DisableUI);

        // Covers the case where the player is already inside an area when this enables, since no
        // enter event will arrive for it.
        TreeArea area = gs.GC.treeContents.GetTreeAreaContainingPlayer();
        if(area == null)
        {
            return;
        }
        // Zeroed first, so an empty area (where UpdatePanel skips the update) shows zeros rather
        // than values from a previous area.
        ResetPanel();
        EnableUI(area);
    }

    private void OnDisable()
    {
        if(gs != null)
        {
            gs.Events.OnPlayerEnterTreeArea.RemoveListener(EnableUI);
            gs.Events.OnPlayerLeaveTreeArea.RemoveListener(DisableUI);
        }
        // Tears the panel down. The argument is not used.
        DisableUI(null);
    }

    private void EnableUI(TreeArea area)
    {
        // Whether the panel is active is the "showing" flag. A second EnableUI while it is shown
        // is ignored, so the listener and the repeating update are never added twice.
        if (TreeAreaPanelUI.gameObject.activeSelf == false)
        {
            treeArea = area;
            TreeAreaPanelUI.gameObject.SetActive(true);
            InvokeRepeating("UpdatePanel", 0.0f, updateTimer);
            UpdateTreeAmountText();
            treeArea.OnGameTreePlant.AddListener(OnTreePlant);
        }
    }
	
    private void DisableUI(TreeArea area)
    {
        if (TreeAreaPanelUI.gameObject.activeSelf == true)
        {
            treeArea.OnGameTreePlant.RemoveListener(OnTreePlant);
            treeArea = null;
            TreeAreaPanelUI.gameObject.SetActive(false);
            // Cancels every Invoke on this component, not only UpdatePanel.
            CancelInvoke();
        }
	}

    private void UpdateTreeAmountText()
    {
        amountText.text = treeArea.TreeAmount + "/" + treeArea.TreeAmountLimit;
    }

    private void OnTreePlant(GameTree tree)
    {
        UpdateTreeAmountText();
    }

    private void ResetPanel()
    {
        bugInfo.SetValue(0.0f);
        waterInfo.SetValue(0.0f);
        fertilizerInfo.SetValue(0.0f);
        fruitInfo.SetValue(0.0f);
    }

    private void UpdatePanel()
    {
        if(treeArea == null)
        {
            Debug.LogError("[TreeAreaGUI] TreeArea is null when it shouldnt!", this);
            return;
        }

        if (treeArea.TreeAmount > 0)
        {
            bugInfo.SetValue(treeArea.areaBugs);
            waterInfo.SetValue(treeArea.areaWater);
            fertilizerInfo.SetValue(treeArea.areaFertilization);
            fruitInfo.SetValue(treeArea.areaFruits);
        }
    }
}
