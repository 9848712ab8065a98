/*
 * Shows a stats panel while the player is inside a cattle area. It listens for the global enter
 * and leave events. Entering activates the panel, starts a repeating UpdatePanel every updateTimer
 * seconds and listens to the area's cattle placements to refresh the count text; leaving undoes
 * all three. On enable it also checks whether the player already stands in an area, because no
 * enter event arrives for that case.
 */
using UnityEngine;
using UnityEngine.UI;

public class CattleAreaGUI : MonoBehaviour
{
    [HideInInspector]
    public CattleArea cattleArea;
    [SerializeField]
    [Tooltip("A gameobject that should be enabled when player is in the CattleArea bounds.")]
    private GameObject CattleAreaPanelUI;

    public Text amountText;
    public PanelItemInfo waterInfo;
    public PanelItemInfo foodInfo;
    public PanelItemInfo milkInfo;

    [SerializeField]
    [Tooltip("Update occurs after this number of seconds.")]
    float updateTimer;

    int currentUpdateTicks = 0;

    VR_GameSystem gs;
    void OnEnable()
    {

        if (gs == null)
            gs = VR_GameSystem.Inst;

        gs.Events.OnPlayerEnterCattleArea.AddListener(EnableUI);
        gs.Events.OnPlayerLeaveCattleArea.AddListener(DisableUI);
        CattleArea area = gs.GC.cattleContents.GetCattleAreaContainingPlayer();
        if (area == null) return;
        
        ResetPanel();
        EnableUI(area);
        
    }

    void OnDisable()
    {
        if(gs != null)
        {
            gs.Events.OnPlayerEnterCattleArea.RemoveListener(EnableUI);
            gs.Events.OnPlayerLeaveCattleArea.RemoveListener(DisableUI);
        }

        DisableUI(null);
    }

    void EnableUI(CattleArea area)
    {
        // The panel's active state marks whether an area is shown. A second enter while showing is
        // ignored, so no second repeating call or listener is added.
        if (!CattleAreaPanelUI.gameObject.activeSelf)
        {
            cattleArea = area;
            CattleAreaPanelUI.gameObject.SetActive(true);
            InvokeRepeating("UpdatePanel", 0f, updateTimer);
            UpdateCattleAmountText();
            cattleArea.OnCattlePlace.AddListener(OnCattlePlace);
        }
    }

    void DisableUI(CattleArea area)
    {
        if (CattleAreaPanelUI.gameObject.activeSelf)
        {
            cattleArea.OnCattlePlace.RemoveListener(OnCattlePlace);
            cattleArea = null;
            CattleAreaPanelUI.gameObject.SetActive(false);
            // CancelInvoke stops every pending Invoke on this component, which here is
            // UpdatePanel.
            CancelInvoke();
        }
    }

    void UpdateCattleAmountText()
    {
        amountText.text = cattleArea.CattleAmount + "/" + cattleArea.CattleAmountLimit;
    }
    
    void OnCattlePlace(GameCattle cattle)
    {
        UpdateCattleAmountText();
    }

    void ResetPanel()
    {
        waterInfo.SetValue(0f);
        foodInfo.SetValue(0f);
        milkInfo.SetValue(0f);
    }
    void UpdatePanel()
    {
        if(cattleArea == null)
        {
            Debug.LogError("[CattleAreaGUI] CattleArea is null when it shouldnt!",this);
            return;
        }
        // With no cattle the previously shown values stay. They are zero only if ResetPanel ran.
        if(cattleArea.CattleAmount > 0)
        {
            waterInfo.SetValue(cattleArea.areaWater);
            foodInfo.SetValue(cattleArea.areaFood);
            milkInfo.SetValue(cattleArea.areaMilk);

        }
    }
}
