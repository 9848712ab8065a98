/*
 * Floating status panel for one cattle. It polls the cattle twice a second to fill the food, water
 * and age sliders and the milk, fertilizer and grown-cattle counts, and shows a collect button for
 * each when at least one unit is ready. It subscribes to the leave event of the area that owns the
 * cattle's spot and destroys itself when the player leaves. The Cattle setter moves that
 * subscription when the cattle changes. The collect methods load the item onto the player before
 * taking it from the cattle.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCattleStatusUI : MonoBehaviour
{
    private GameCattle cattle;
    [SerializeField]
    private Slider foodSlider;
    [SerializeField]
    private Slider waterSlider;
    [SerializeField]
    private Slider ageSlider;
    [SerializeField]
    private Text milkText;
    [SerializeField]
    private Text fertilizerText;
    [SerializeField]
    private Text cattleText;

    [SerializeField]
    private GameObject collectMilkButton;
    [SerializeField]
    private GameObject collectFerilizerButton;
    [SerializeField]
    private GameObject collectCattleButton;

    [Header("Slider colors")]
    private StatusColor[] sliderColors =
    { new StatusColor(Color.red, 0.2f),
     new StatusColor(new Color(1f, 0.65f, 0f),0.4f),
     new StatusColor(Color.green, 0.6f),
     new StatusColor(new Color(0.9f, 0f, 0.9f), 0.8f) };

    [SerializeField]
    public CanvasCameraFacer cameraFacer;
        
    /// <summary>
    /// Detaches from the previous cattle's area before attaching to the new one, so only the
    /// current area can destroy this panel.
    /// </summary>
    public GameCattle Cattle
    {
        get { return cattle; }
        set
        {
            if (cattle != null)
            {
                cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.RemoveListener(OnPlayerLeaveCattleArea);
            }
            cattle = value;
            if (cattle != null)
            {
                cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.AddListener(OnPlayerLeaveCattleArea);
            }
        }
    }

    public void OnEnable()
    {
        if (cattle != null)
        {
            cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.AddListener(OnPlayerLeaveCattleArea);
        }
        InvokeRepeating("UpdateUI", 0f, 0.5f);
    }

    public void OnDisable()
    {
        if( cattle!= null)
            cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.RemoveListener(OnPlayerLeaveCattleArea);
        CancelInvoke();
    }

    /// <summary>
    /// Reads cattle without a null check, so Cattle must be assigned before the first repeated
    /// call.
    /// </summary>
    void UpdateUI()
    {
        foodSlider.value = cattle.FoodAmount;
        waterSlider.value = cattle.WaterAmount;
        // Age over MaxAge; for example age 3 of 12 fills a quarter of the slider.
        ageSlider.value = cattle.Age / cattle.MaxAge;

        milkText.text = cattle.MilkAmount + "/" + cattle.MaxMilkAmount;
        fertilizerText.text = cattle.FertilizerAmount + "/" + cattle.MaxFertilizerAmount;
        // Replaced by 1/1 below once the cattle has reached MaxAge.
        cattleText.text = "0/1";

        if (cattle.MilkAmount >= 1)
        {
            collectMilkButton.SetActive(true);
        }
        else
        {
            collectMilkButton.SetActive(false);
        }

        if (cattle.FertilizerAmount >= 1)
        {
            collectFerilizerButton.SetActive(true);
        }
        else
        {
            collectFerilizerButton.SetActive(false);
        }

        if (cattle.MaxAge <= cattle.Age)
        {
            cattleText.text = "1/1";
            collectCattleButton.SetActive(true);
        }
        else
        {
            collectCattleButton.SetActive(false);
        }


    }

	public void OnPlayerLeaveCattleArea(CattleArea area)
    {
        cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.RemoveListener(OnPlayerLeaveCattleArea);
        Destroy(gameObject);
    }

    public void OnPlayerEnterCattleArea(CattleArea area)
    {
        
    }

    
    public void CollectMilk()
    {
        // The && chain stops at the first failure. SafePlayerLoadItem runs only after
        // CanPlayerLoadItem passed, and the cattle loses a unit only after the load succeeded.
        if(cattle.MilkAmount > 0 && GameOperator.CanPlayerLoadItem(cattle.milkPrefab) && GameOperator.SafePlayerLoadItem(cattle.milkPrefab))
        {
            cattle.GetMilk(1);
            UpdateUI();
        }
        else
        {
            
        }
    }

    public void CollectFertilizer()
    {
        if (cattle.FertilizerAmount > 0 && GameOperator.CanPlayerLoadItem(cattle.fertilizerPrefab) && GameOperator.SafePlayerLoadItem(cattle.fertilizerPrefab))
        {
            cattle.GetFertilizer(1);
            UpdateUI();
        }
        else
        {
            
        }
    }

    public void CollectCattle()
    {
        // After a successful load the grown cattle is handed over with GetAdult and this panel
        // removes itself.
        if(cattle.Age >= cattle.MaxAge && GameOperator.CanPlayerLoadItem(cattle.adultCattlePrefab) && GameOperator.SafePlayerLoadItem(cattle.adultCattlePrefab))
        {
            cattle.GetAdult();
            Destroy(this.gameObject);
        }
        else
        {
            
        }
    }


    [System.Serializable]
    struct StatusColor
    {
        Color color;
        float value;


        public StatusColor(Color _color, float _value)
        {
            color = _color;
            value = _value;
        }
    }
}
