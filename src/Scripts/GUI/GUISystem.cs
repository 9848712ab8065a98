using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Central holder for the main GUI references. It exposes an ads flag and an input switch that
/// enables or disables the scene's EventSystem. On Start it logs a warning for each serialized
/// reference left unassigned.
/// </summary>
public class GUISystem : MonoBehaviour {
    public enum ColorAnimationType {
        CAT_HIGHLIGHT
    }
    [SerializeField]
    EventSystem eventSystem;
    [SerializeField]
    bool adsEnabled = true;

    public VehiclePanel vehiclePanel;
    public LoadingScreen loadingScreen;
    public MinimapPanel minimap;

    public bool AdsEnabled {
        get { return adsEnabled; }
        set { adsEnabled = value; }
    }
    /// <summary>
    /// Turning the EventSystem off stops all UI pointer and navigation handling until it is turned
    /// back on.
    /// </summary>
    public bool InputEnabled {
        get { return eventSystem.enabled; }
        set { eventSystem.enabled = value; }
    }

    //UIS
    public GameObject GameGUI;
    public GameObject MenuGUI;
    public GameObject ShopButton;
    public GameObject ShedButton;
    public GameObject PetrolButton;
    public GameObject MillButton;
    public GameObject MissionWinPanel;
    public TreeAreaGUI treesGUI;
    public CattleAreaGUI cattleGUI;

    void ReportMissing(string text) {
        Debug.LogWarning("[GUISystem] : Warning, " + text + " is null!", this);
    }

    /// <summary>
    /// Uses Unity object comparison, so destroyed objects also count as null. The warning names
    /// only the type, so several missing GameObject fields each log "GameObject".
    /// </summary>
    public void CheckIfNull<T>(T obj) where T : Object {
        if (obj == null) {
            ReportMissing(typeof(T).Name);
        }
    }
    public void Start()
    {
        CheckIfNull(eventSystem);
        CheckIfNull(vehiclePanel);
        CheckIfNull(loadingScreen);
        CheckIfNull(minimap);

        CheckIfNull(GameGUI);
        CheckIfNull(MenuGUI);
        CheckIfNull(ShopButton);
        CheckIfNull(ShedButton);
        CheckIfNull(PetrolButton);
        CheckIfNull(MillButton);
        CheckIfNull(MissionWinPanel);

        CheckIfNull(treesGUI);
        CheckIfNull(cattleGUI);
    }

    public static void AnimateColor(GameObject go, ColorAnimationType type) {
        switch (type) {
            case ColorAnimationType.CAT_HIGHLIGHT:
                break;
        }
    }

}
