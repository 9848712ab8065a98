using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;
using System.Linq;
		public class PanelItemInfo : MonoBehaviour
{

	public PanelItemInfo.PanelItemInfoType panelType;

	//interface value in which boxes will fill and yello text will show up. Ranges from 0 to 1
	private float value;
	
	public float Value
	{
		get { return value; }
		set { SetValue(value); }
	}
	
	[System.Serializable]
	public class ColorKeyframe
	{
		public Color color;
		
		[Tooltip("Value reprezenting the fill percentage from 0.0 to 1.0f where the color should be applied.")]
		public float value;
	}

	[SerializeField]
	private Image[] pointBoxes;

	[SerializeField]
	[Tooltip("Used only in PIIT_PERCENT or PIIT_VALUE type.")]
	private Text valueText;
	
	//first color should start at v = 0.0f
	//color on index 0 is when value = 0.0f
	//colors must be ordered from least significant to most significant
	[SerializeField]
	private ColorKeyframe[] colors;
	
	private Action<float> OnSetValue;
	
	public enum PanelItemInfoType
	{
		PIIT_BOXES, PIIT_PERCENT, PIIT_VALUE
	}
	
	public void Start()
	{
		if(colors.Length == 0)
		{
			Debug.Log("[PanelItemInfo] colors length is 0! This is not allowed.", this);
			enabled = false;
			return;
		}
	}
	
	public void OnEnable()
	{
		switch (panelType)
		{
			case PanelItemInfoType.PIIT_BOXES:
	            OnSetValue = SetValueBoxes;
				break;
			case PanelItemInfoType.PIIT_PERCENT:
	            OnSetValue = SetValuePercent;
				break;
			case PanelItemInfoType.PIIT_VALUE:
	            OnSetValue = SetValueSimple;
				break;
			default: break;
		}
	}
	
	public void OnDisable()
	{
	}
	
	private Color GetColor(float value)
	{
		float highestT = -1.0f;
		int highestI = -1;
		for(var i = 0; i < colors.Length; i++)
		{
			if(colors[i].value > highestT &&
			   colors[i].value <= value)
			{
				highestI = i;
			}
		}
		
		if(highestI == -1) return Color.white;
		return colors[highestI].color;
	}
	
	private void SetValueSimple(float v)
	{
		value = v;
		valueText.text = v.ToString();
		valueText.color = GetColor(v);
	}
	
	private void SetValuePercent(float v)
	{
		value = v;
		valueText.text = v.ToString("p1");
		valueText.color = GetColor(v);
	}
	
	private void SetValueBoxes(float v)
	{
		value = Mathf.Clamp(v, 0.0f, 1.0f);
	
        int enabledBoxes = (int)Mathf.Floor(value * pointBoxes.Length);

        Color guiColor = GetColor(value);

        int i;
        for (i = 0; i < enabledBoxes; i++)
        {
            pointBoxes[i].enabled = true;
            pointBoxes[i].color = guiColor;
        }

        for (i = enabledBoxes; i < pointBoxes.Length; i++)
        {
            pointBoxes[i].enabled = false;
            pointBoxes[i].color = guiColor;
        }
	}
	
	public void SetValue(float v)
	{
		OnSetValue(v);
	}
	
	public void SetChildrenAsBoxes()
	{
		var count = transform.childCount;
		if(count == 0)
			return;
		int i = 0;
		pointBoxes = new Image[count];
		foreach(Transform child in transform)
		{
			pointBoxes[i] = child.GetComponent<Image>();
			i++;
		}
		pointBoxes = pointBoxes.TrimNulls();
	}
}
		
		public class PrecisionPanel : MonoBehaviour
{
    public GameObject speedEffect;
    public GameObject speedButton;
    public GameObject precisionEffect;
    public GameObject precisionButton;

    private VR_GameSystem gs;

    private bool precisionModeEnabled;
    public void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }
        gs.Events.OnPlayerVehicleChange.AddListener(OnPlayerVehicleChange);
    }

    public void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnPlayerVehicleChange.RemoveListener(OnPlayerVehicleChange);
        }
    }

    private void OnPlayerVehicleChange(Vehicle v)
    {
        if(v != null && v.vehicleMovement != null)
        {
            v.vehicleMovement.SetPreciseMode(precisionModeEnabled);
        }
    }

    public void Start()
    {
        SetActiveObjects(false);
    }

    private void SetActiveObjects(bool value)
    {

        precisionModeEnabled = value;

        if(speedEffect == null)
        {
            Debug.LogWarning("[PrecisionPanel] : Missing Speed Effect object!");
        }
        else
        {
            speedEffect.SetActive(!value);
        }

        if(speedButton == null)
        {
            Debug.LogWarning("[PrecisionPanel] : Missing Speed Button object!");
        }
        else
        {
            speedButton.SetActive(!value);
        }

        if(precisionEffect == null)
        {
            Debug.LogWarning("[PrecisionPanel] : Missing Precision Effect object!");
        }
        else
        {
            precisionEffect.SetActive(value);
        }

        if(precisionButton == null)
        {
            Debug.LogWarning("[PrecisionPanel] : Missing Precision Button object!");
        }
        else
        {
            precisionButton.SetActive(value);
        }

    }

    public void SetPrecision(bool value)
    {
        Vehicle player = VR_GameSystem.Inst.Player;
        if(player != null)
        {
            SetActiveObjects(value);
            VR_GameSystem.Inst.Player.vehicleMovement.SetPreciseMode(value);
        }
        else
        {
            Debug.LogWarning("[VehicleMovementPrecisionSetter]: Tried to set precision mode when the player vehicle in GameSystem is null!");
        }
    }
}
		public class QualitySlider : MonoBehaviour
{
    public Animator sliderAnimator;
    public string parameterName;
    public Slider slider;

    private bool ready = false;

    public void OnEnable()
    {
        slider.value = (int)VR_GameSystem.Inst.qualityLevel;
        ready = true;
    }

    public void OnDisable()
    {
        ready = false;
    }

    public void OnValueChange(float value)
    {
        if (ready == true)
        {
            VR_GameSystem.Inst.qualityLevel = (int)value;
        }
    }
}
		public class SlotButton : MonoBehaviour
{

    public string slotID;
    public Text text;
    public GameObject trashButton;
    public GameObject languageSystem;

    private bool isUsed;
    public void OnEnable()
    {
        isUsed = PlayerPrefsX.GetBool("State" + slotID + "Saved", false);
        UpdateButton();
    }

    public void UpdateButton()
    {
        if (isUsed == true)
        {
            text.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 21];
            trashButton.SetActive(true);
        }
        else
        {
            text.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 18];
            trashButton.SetActive(false);
        }
    }

    public void SetUsed(bool value)
    {
        if (isUsed != value)
        {
            isUsed = value;
            PlayerPrefsX.SetBool("State" + slotID + "Saved", value);
            UpdateButton();
        }
    }
	
	public void WczytajZapis()
	{
		GameObject.Find("GameSystem").GetComponent<PlayerStats>().UstawCurrentSlot(slotID);
		GameObject.Find("GameSystem").GetComponent<PlayerStats>().LoadStats();
	}
}
		public class SlotTrasher : MonoBehaviour
{
    private string slotID;

    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Text timeText;

    [SerializeField]
    private Button trashButton;

    public void OnEnable()
    {
        trashButton.interactable = true;
	}

    public void Trash(bool value)
            {
                PlayerPrefsX.SetBool("State" + slotID + "Saved", !value);
				PlayerPrefs.SetInt("Cash" + slotID, 0); //kasa
				PlayerPrefs.SetFloat("Fuel" + slotID, 100.0f); //paliwo
				PlayerPrefs.SetInt("Misja" + slotID, 0); //misja
	}

    public void SetID(string id)
    {
        slotID = id;
    }

    public void SetTime(string value)
    {
    }
}
		public class CashTextUpdater : MonoBehaviour
{
    private VR_GameSystem gs;

    public Text cashText;
    public GameObject languageSystem;
    private int tousandsINT;
    private int restINT;
    private string rest = "000";
    private string tousands = "0.";
    private void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }
        gs.Events.OnCashChange.AddListener(OnCashChange);
        OnCashChange(gs.stats.Cash);
    }

    private void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnCashChange.RemoveListener(OnCashChange);
        }
    }

    private void OnCashChange(int value)
    {
        if (value > 999)
        {
            tousandsINT = Mathf.RoundToInt(value / 1000);
            tousands = tousandsINT.ToString("#,0", new System.Globalization.NumberFormatInfo { NumberGroupSeparator = "." }) + ".";
            restINT = value - tousandsINT * 1000;
            if (restINT > 99)
            {
                rest = "" + restINT;
            }
            else if (restINT < 100 && restINT > 9)
            {
                rest = "0" + restINT;
            }
            else if (restINT < 10)
            {
                rest = "00" + restINT;
            }
        }
        else
        {
            tousands = "";
            restINT = value;
            rest = "" + restINT;
        }
        cashText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 47] + " " + tousands + rest + "$";
    }
}
		public class SimpleStatsTimer : MonoBehaviour
{
    public Text timeText;

    //time value
    //float in unit of seconds
    public float time;
    private int seconds;
    private int minutes;
    private int hours;

    //zatrzymuje odliczanie co jakos konczy sie kolizja
    public bool pauzujCzas;

    private void OnEnable()
    {
        time = 0.0f;
        hours = minutes = seconds = 0;
        timeText.text = "00:00";
    }

    //calculate time based on deltaTime, inform about minutes, seconds or hours change
    private void Update()
    {
        if (pauzujCzas == false)
        {
            time += Time.deltaTime;
            if (time - (hours * 3600 + minutes * 60 + seconds) > 1.0f)
            {
                seconds++;
                if (seconds >= 60)
                {
                    seconds -= 60;
                    minutes++;
                    if (minutes >= 60)
                    {
                        minutes -= 60;
                        hours++;
                        if (hours >= 24)
                        {
                            hours -= 24;
                        }
                    }
                }
                UpdateTime();
            }
        }
    }

    private void UpdateTime()
    {
        if (hours > 0)
        {
            timeText.text = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        else
        {
            timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
    }
}
		public class SoundSlider : MonoBehaviour
{
    public Animator sliderAnimator;
    public string parameterName;
    public Slider slider;

    private bool ready = false;

    public void OnEnable()
    {
        slider.value = VR_GameSystem.Inst.Audio.SoundVolume;
        ready = true;
    }

    public void OnDisable()
    {
        ready = false;
    }

    public void UpdateFloat()
    {
        if (ready == true)
        {
            VR_GameSystem.Inst.Audio.SoundVolume = slider.value;
        }
    }
}
		public class SpeedStats : MonoBehaviour
{
    public Text text;
    public float scale;

    private VehicleMovement player;

    private void Start()
    {
        VR_GameSystem.Inst.Events.OnPlayerVehicleChange.AddListener(OnPlayerVehicleChange);
        if(VR_GameSystem.Inst.Player != null)
        {
            player = VR_GameSystem.Inst.Player.vehicleMovement;
        }
    }

    private void OnDestroy()
    {
        if(VR_GameSystem.Inst != null)
        {
            VR_GameSystem.Inst.Events.OnPlayerVehicleChange.RemoveListener(OnPlayerVehicleChange);
        }
    }

    private void OnPlayerVehicleChange(Vehicle pl)
    {
        if(pl != null)
        {
            player = pl.vehicleMovement;
        }
        else
        {
            player = null;
        }
    }

    private void Update()
    {
        if (player != null)
        {
            text.text = ((int)(player.Speed.z * scale)).ToString("00");
        }
    }
}
		public class GameTreeStatusUI : MonoBehaviour
{
    private GameTree tree;

    //show fertilization status
    [SerializeField]
    private Slider fertilizationSlider;

    //show how bug status
    [SerializeField]
    private Slider bugSlider;

    //show watering status
    [SerializeField]
    private Slider waterSlider;

    //show fruit count
    [SerializeField]
    private Text fruitText;

    //button needed to collect fruit if any
    [SerializeField]
    private GameObject collectFruitButton;

    //face this...
    public CanvasCameraFacer cameraFacer;

    //list of color names to be applied on changing value
    public StatusColor[] sliderColors = 
    {
        new StatusColor(new Color(1.0f, 0.0f, 0.0f), 0.0f   ),
        new StatusColor(new Color(1.0f, 0.65f, 0.0f), 0.2f  ),  //orange
        new StatusColor(new Color(0.0f, 1.0f, 0.0f), 0.6f   ),
        new StatusColor(new Color(0.9f, 0f, 0.9f), 0.95f    )   //magenta
    };

    public GameTree Tree
    {
        get { return tree; }
        set
        {
            if (tree != null)
            {
                tree.treeSpotOwner.owner.OnPlayerLeaveTreeArea.RemoveListener(OnPlayerLeaveTreeArea);
            }
            tree = value;
            if (tree != null)
            {
                tree.treeSpotOwner.owner.OnPlayerLeaveTreeArea.AddListener(OnPlayerLeaveTreeArea);
            }
        }
    }

    public void OnEnable()
    {
        InvokeRepeating("UpdateUI", 0.0f, 0.5f);
    }

    public void OnDisable()
    {
        CancelInvoke();
    }

    private void UpdateUI()
    {
        fertilizationSlider.value = tree.FertilizationAmount;
        bugSlider.value = tree.BugsAmount;
        waterSlider.value = tree.WaterAmount;
        fruitText.text = tree.FruitAmount + "/" + tree.MaxFruitAmount;
        ApplySliderColor(fertilizationSlider);
        ApplySliderColor(bugSlider);
        ApplySliderColor(waterSlider);

        //enable fruit collection button, show what would player get
        if(tree.FruitAmount >= 1)
            collectFruitButton.SetActive(true);
        else
            collectFruitButton.SetActive(false);
    }

    //Will assign first ordered color on the given slider
    //slider Flll must have image of slider prefab
    public void ApplySliderColor(Slider slider)
    {
        float v = slider.value;
        StatusColor choosenColor = null;
        foreach (StatusColor color in sliderColors)
        {
            if (v >= color.value)
                choosenColor = color;
        }
        if(choosenColor != null)
            slider.fillRect.GetComponent<Image>().color = choosenColor.color;
    }

    public void OnPlayerLeaveTreeArea(TreeArea area)
    {
        tree.treeSpotOwner.owner.OnPlayerLeaveTreeArea.RemoveListener(OnPlayerLeaveTreeArea);
        Destroy(gameObject);
    }

    public void OnPlayerEnterTreeArea(TreeArea area)
    {

    }

    public void CollectFruit()
    {
        if(tree.FruitAmount > 0)
        {
            if (GameOperator.SafePlayerLoadItem(tree.fruitPrefab))
            {
                tree.GetFruit(1.0f);
                GetComponent<AudioSource>().Play();
                UpdateUI();
            }
            else
            {
                return;
            }
        }
    }

    //describes a single color related with status value
    [System.Serializable]
    public class StatusColor
    {
        public Color color;
        public float value;

        public StatusColor(Color _color, float _value)
        {
            color = _color;
            value = _value;
        }
    }
}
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

        TreeArea area = gs.GC.treeContents.GetTreeAreaContainingPlayer();
        if(area == null)
        {
            return;
        }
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
        DisableUI(null);
    }

    private void EnableUI(TreeArea area)
    {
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
		public class TreeSpotPlantUI : MonoBehaviour
{
    [HideInInspector]
    public TreeArea treeArea;
    [HideInInspector]
    public TreeSpot treeSpot;

    [SerializeField]
    public Button button;

    [SerializeField]
    [Tooltip("Enable distance in meters to player vehicle to enable the button.")]
    float enableDistance = 5.0f;

    public void PlantTree()
    {
        treeArea.PlantTree(treeSpot);
        this.GetComponent<AudioSource>().Play();
    }

    public void OnEnable()
    {
        InvokeRepeating("CheckDistanceToPlayer", 0.0f, 0.4f);
    }

    private void CheckDistanceToPlayer()
    {
        if (VR_GameSystem.Inst.Player == null) return;
        //calculate distance
        Vector3 playerPos = VR_GameSystem.Inst.Player.transform.position;
        Vector3 treePos = transform.position;
        float distance = new Vector2(treePos.x - playerPos.x, treePos.z - playerPos.z).magnitude;

        //enable or disable button based on distance
        if (distance >= enableDistance)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
    }

    public void OnDisable()
    {
        CancelInvoke();
    }
}
		public class ActivationPanel : MonoBehaviour
{
    //owner of this panel
    public VehiclePanel owner;

    //should be activation button
    public GameObject activationButton;

    //should be deactivation button
    public GameObject deactivationButton;

    //panel type
    public ActivationPanelType type;

    public enum ActivationPanelType
    {
        APT_VEHICLE, APT_ATTACHMENT
    }

    public void OnEnable()
    {
        activationButton.SetActive(true);
        deactivationButton.SetActive(false);
    }

    public void Activate()
    {
        if (type == ActivationPanelType.APT_VEHICLE)
        {
            owner.player.farmFieldWorker.Work(true);
        }
        else
        {
            owner.player.attachmentSlot.Attached.vehicle.farmFieldWorker.Work(true);
        }
        activationButton.SetActive(false);
        deactivationButton.SetActive(true);
    }

    public void Deactivate()
    {
        if (type == ActivationPanelType.APT_VEHICLE)
        {
            owner.player.farmFieldWorker.Work(false);
        }
        else
        {
            owner.player.attachmentSlot.Attached.vehicle.farmFieldWorker.Work(false);
        }
        activationButton.SetActive(true);
        deactivationButton.SetActive(false);
    }

}
		public class AttachmentPanel : MonoBehaviour
{
    //attachment slot for panel
    [HideInInspector]
    public AttachmentSlot slot;

    //owner of this panel
    public VehiclePanel owner;

    public float maximumShowSpeed = 2.0f;

    public GameObject attachmentGUI;

    public GameObject attachButton;

    public GameObject detachButton;

    public Attachment target;

    private float playerSpeed;

    public float PlayerSpeed
    {
        private get { return playerSpeed; }
        set
        {
            playerSpeed = Mathf.Abs(value);
            if (isShown)
            {
                if (playerSpeed > maximumShowSpeed)
                {
                    attachmentGUI.SetActive(false);
                }
                else
                {
                    attachmentGUI.SetActive(true);
                }
            }
        }
    }

    public void OnEnable()
    {
        Initialize();
    }

    private void Initialize()
    {
        slot = null;
        Hide();
        attachButton.SetActive(true);
        detachButton.SetActive(false);
    }

    private bool isShown;

    //update speed of player
    //show or hide wheel based on speed
    public void Update()
    {
        if (owner.player != null)
        {
            PlayerSpeed = owner.player.vehicleMovement.Speed.z;
            if (target == null)
            {
                Hide();
            }
        }
    }

    //the wheel should not show when player moves fast
    public void Show()
    {
        isShown = true;
        if (playerSpeed < maximumShowSpeed)
        {
            attachmentGUI.SetActive(true);
        }
    }

    //hide wheel
    public void Hide()
    {
        isShown = false;
        attachmentGUI.SetActive(false);
    }

    public void Attach()
    {
        slot.Attach();
        attachButton.SetActive(false);
        detachButton.SetActive(true);
    }

    public void Detatch()
    {
        slot.Detach();
        attachButton.SetActive(true);
        detachButton.SetActive(false);
    }

}
		public class VehicleGarageButton : MonoBehaviour
{
    public GameObject lockedImage;
    public GameObject darkenImage;
    public Image vehicleImage;
    public Text nameText;
    public Text typeText;

    public GameVehicle vehicle;

    public GameObject languageSystem;

    public void OnEnable()
    {
        vehicle.OnVehicleSpawn.AddListener(OnVehicleSpawn);
        vehicle.OnVehicleDespawn.AddListener(OnVehicleDespawn);
        UpdateState();
    }

    public void OnDisable()
    {
        vehicle.OnVehicleSpawn.RemoveListener(OnVehicleSpawn);
        vehicle.OnVehicleDespawn.RemoveListener(OnVehicleDespawn);
    }

    private void UpdateState()
    {
        if (lockedImage != null)
        {
            if (vehicle.IsUnlocked == false)
            {
                lockedImage.SetActive(true);
            }
            else
            {
                lockedImage.SetActive(false);
            }
        }

        if (darkenImage != null)
        {
            if (vehicle.IsSpawned == true)
            {
                darkenImage.SetActive(true);
            }
            else
            {
                darkenImage.SetActive(false);
            }
        }
    }

    //called when vehicle spawn
    private void OnVehicleSpawn(Vehicle veh)
    {
        UpdateState();
    }

    //called when vehicle despawn
    private void OnVehicleDespawn(Vehicle veh)
    {
        UpdateState();
    }

    public void SetVehicle(GameVehicle gv)
    {
        vehicle = gv;

        //set image
        if (gv.vehiclePrefab.vehicleImage != null)
        {
            vehicleImage.sprite = gv.vehiclePrefab.vehicleImage;
        }

        //set name text
        nameText.text = gv.vehiclePrefab.vehicleName;

        //set type text
        string type = Vehicle.TypeToString(gv.vehiclePrefab.type);

        languageSystem = GameObject.Find("Languages");

        if (type == "Naczepa")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 73];
        }
        else if (type == "Kontener przewoźny")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 75];
        }
        else if (type == "Zraszacz")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 72];
        }
        else if (type == "Rozsiewacz nasion")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 78];
        }
        else if (type == "Zgrabiarka")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 77];
        }
        else if (type == "Kosiarka")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 76];
        }
        else if (type == "Kultywator")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 74];
        }
        else if (type == "Cysterna")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 79];
        }
        else if (type == "Transport zwierząt")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 80];
        }
        else
        {
            type = string.Empty;
        }

        typeText.text = type;

        UpdateState();
    }

    public void SpawnVehicle()
    {
        vehicle.Spawn();
        UpdateState();
    }
}
