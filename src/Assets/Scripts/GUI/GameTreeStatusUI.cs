using UnityEngine;
using UnityEngine.UI;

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
        StatusColor chosenColor = null;
        foreach (StatusColor color in sliderColors)
        {
            if (v >= color.value)
                chosenColor = color;
        }
        if(chosenColor != null)
            slider.fillRect.GetComponent<Image>().color = chosenColor.color;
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
