/*
 * Central hub that holds the game's subsystems and is reached through the static Inst. Inst falls
 * back to a scene search if it is read before Awake. Awake also loads the stored quality level.
 * Assigning Player swaps vehicles: the new one takes the old one's position, rotation and parent,
 * the old one is destroyed, and OnPlayerVehicleChange fires.
 */
using UnityEngine;
using UnityEngine.VR;

public class VR_GameSystem : MonoBehaviour 
{
    public string currentSlot;

    private static VR_GameSystem _inst;

    public VR_EventSystem Events;
    public VR_AudioSystem Audio;

    public MissionSystem missions;
    
    public GUISystem Gui;
    public InputSystem input;

    public PlayerStats stats;

    public GameContents GC;

    public LevelLoader levelLoader;

    public LanguageSystem language;
     
    private Vehicle player;
    /// <summary>
    /// Starts at -1 so the first assignment in Awake never equals it and is always applied.
    /// </summary>
    private int _qualityLevel = -1;
    string qualityPref = "QualityLevel";

    [SerializeField]
    private Camera mainCamera;

    /// <summary>
    /// When read before any Awake has run, it searches the scene. If no instance exists it logs an
    /// error and returns null.
    /// </summary>
    public static VR_GameSystem Inst 
    {
        get
        {
            if(_inst ==null)
            {
                _inst = FindObjectOfType<VR_GameSystem>();
                if(_inst == null)
                {
                    Debug.LogError("[VR_GameSystem] : Tried to access an inst that doesn't exist!");
                }
            }
            return _inst;
        }
    }

    public void Awake() 
    {
        _inst = this;
        currentSlot = "0";
        // Defaults to level 2 when nothing is stored. The setter applies the level and writes it
        // back to PlayerPrefs.
        qualityLevel = PlayerPrefs.GetInt(qualityPref, 2);
    }

    public void Quit()
    {
        
        Application.Quit();
    }

    public Vehicle Player
    {
        get { return player; }
        set
        {
            // Assigning the current vehicle again does nothing and raises no event.
            if (player != value)
            {
                // Assigning null while a player exists sets player to null without destroying the
                // old vehicle. The change event still fires with null.
                if(player != null) {
                    Vehicle oldPlayer = player;
                    player = value;
                    if(player != null) {
                        player.transform.position = oldPlayer.transform.position;
                        player.transform.rotation = oldPlayer.transform.rotation;
                        player.transform.parent = oldPlayer.transform.parent;
                        Destroy(oldPlayer.gameObject);
                    }
                } else
                {
                    player = value;
                }
                
                Events.OnPlayerVehicleChange.SafeInvoke(value);
            }
        }
    }

    public int qualityLevel
    {
        get { return _qualityLevel; }
        set
        {
            if (_qualityLevel != value)
            {
                _qualityLevel = value;
                if (Events.OnQualityLevelChange != null)
                {
                    Events.OnQualityLevelChange.Invoke(value);
                }
                // Passing true also applies quality changes that are expensive to switch, such as
                // anti-aliasing.
                QualitySettings.SetQualityLevel(value, true);
                PlayerPrefs.SetInt(qualityPref, value);
            }
        }
    }


    public Camera MainCamera
    {
        get { return mainCamera; }
        set
        {
            if(mainCamera != value)
            {
                mainCamera = value;


                Events.OnMainCameraChange.SafeInvoke(value);
            }
        }
    }
}
