/*
 * Runs one tree's growth on a repeating timer. OnEnable forwards the tree's four events to the
 * global event system and schedules UpdateInvoke. Each tick ages the tree, rescales it from its
 * age, and derives a 0–1 quality from its water, bug and fertilization stocks. It then drains
 * those stocks and adds fruit in proportion to that quality. ApplyWater, ApplyBug, ApplyFertilizer
 * and GetFruit change the stocks from outside, clamp them to their limits and raise the matching
 * event.
 */
using UnityEngine;

using VR.Events;

public class GameTree : MonoBehaviour
{
    [HideInInspector]
    public TreeSpot treeSpotOwner;
    public string type;

    [Tooltip("Fruit that is produced by the tree.")]
    public DynamicObject fruitPrefab;
    [SerializeField]
    private float minScale;
    [SerializeField]
    private float maxScale;
    [SerializeField]
    private float age;
    [SerializeField]
    private float maxAge;
    [SerializeField]
    private float water;
    [SerializeField]
    private float bugs;
    [SerializeField]
    private float fertilization;
    [SerializeField]
    private float fruit;
    /// <summary>
    /// Recomputed on every tick as a value in 0..1 and not serialized, so it is 0 until the first
    /// UpdateInvoke runs.
    /// </summary>
    private float quality;
    [SerializeField]
    private float maxWater;
    [SerializeField]
    private float maxBugs;
    [SerializeField]
    private float maxFertilization;
    [SerializeField]
    private float maxFruit;
    [SerializeField]
    private float waterUseRatio;
    [SerializeField]
    private float fertilizerUseRatio;
    [SerializeField]
    private float bugsUseRatio;
    [Tooltip("Every second fruitRatio fruits are appearing on the tree.")]
    [SerializeField]
    private float fruitRatio;

    [Tooltip("Ratio that needs to be meet to count a parameter as 100% fulfilled.")]
    public float fulfillRatio = 0.8f;


    [HideInInspector]
    public GameTreeEvent OnGameTreeFertilize;
    [HideInInspector]
    public GameTreeEvent OnGameTreeWater;
    [HideInInspector]
    public GameTreeEvent OnGameTreeBug;
    [HideInInspector]
    public GameTreeEvent OnGameTreeCollectFruit;

    private VR_GameSystem gs;


    [Tooltip("Delta time used in the update methods.")]
    private float timeDelta = 1f;


    /// <summary>
    /// Example: maxFertilization 10 and fulfillRatio 0.8 give a full mark at 8, so fertilization 4
    /// reports 0.5 and anything from 8 to 10 reports 1.
    /// </summary>
    public float FertilizationAmount
    {
        get
        {
            return Mathf.Clamp((fertilization / (maxFertilization * fulfillRatio)), 0f, 1f);
        }
    }
    public float WaterAmount
    {
        get
        {
            return Mathf.Clamp((water / (maxWater * fulfillRatio)), 0f, 1f);
        }
    }
    public float BugsAmount
    {
        get
        {
            return Mathf.Clamp((bugs / (maxBugs * fulfillRatio)), 0f, 1f);
        }
    }
    /// <summary>
    /// Fruit grows fractionally, so only whole fruits are reported: 2.7 gives 2.
    /// </summary>
    public int FruitAmount
    {
        get
        {
            return (int)Mathf.Floor(fruit);
        }
    }
    public int MaxFruitAmount
    {
        get
        {
            return (int)maxFruit;
        }
    }
    public float Quality { get { return quality; } }


    public void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }

        // Each local event is relayed to the global event of the same name, so global listeners
        // hear about every tree.
        OnGameTreeFertilize.AddListener(gs.Events.OnGameTreeFertilize.Invoke);
        OnGameTreeWater.AddListener(gs.Events.OnGameTreeWater.Invoke);
        OnGameTreeBug.AddListener(gs.Events.OnGameTreeBug.Invoke);
        OnGameTreeCollectFruit.AddListener(gs.Events.OnGameTreeCollectFruit.Invoke);
        // The first tick comes after timeDelta seconds, then every timeDelta / simulationSpeed
        // seconds. Each tick still adds a full timeDelta, so a simulationSpeed of 2 ticks every
        // 0.5 s and ages the tree twice as fast in real time.
        InvokeRepeating("UpdateInvoke", timeDelta, timeDelta / gs.GC.treeContents.simulationSpeed);
    }

    public void OnDisable()
    {
        if (gs != null)
        {
            OnGameTreeFertilize.RemoveListener(gs.Events.OnGameTreeFertilize.Invoke);
            OnGameTreeWater.RemoveListener(gs.Events.OnGameTreeWater.Invoke);
            OnGameTreeBug.RemoveListener(gs.Events.OnGameTreeBug.Invoke);
            OnGameTreeCollectFruit.RemoveListener(gs.Events.OnGameTreeCollectFruit.Invoke);
        }
        // Stops the repeating UpdateInvoke, so a disabled tree neither ages nor drains nor grows
        // fruit.
        CancelInvoke();
    }

    /// <summary>
    /// The result is clamped to 0..maxWater, so a negative amount drains water and an excess is
    /// lost. The event fires even when nothing changed.
    /// </summary>
    public void ApplyWater(float amount = 1f)
    {
        water += amount;
        water = Mathf.Clamp(water, 0f, maxWater);

        OnGameTreeWater.SafeInvoke(this);
    }
    public void ApplyBug(float amount = 1f)
    {
        bugs += amount;
        bugs = Mathf.Clamp(bugs, 0f, maxBugs);

        OnGameTreeBug.SafeInvoke(this);
    }
    public void ApplyFertilizer(float amount = 1f)
    {
        fertilization += amount;
        fertilization = Mathf.Clamp(fertilization, 0f, maxFertilization);

        OnGameTreeFertilize.SafeInvoke(this);
    }


    /// <summary>
    /// Taking more than is present leaves 0 rather than a negative count. The collect event fires
    /// regardless of how much was actually available.
    /// </summary>
    public void GetFruit(float amount = 1f) {
        fruit -= amount;
        fruit = Mathf.Clamp(fruit, 0f, maxFruit);
        OnGameTreeCollectFruit.SafeInvoke(this);
    }

    /// <summary>
    /// Scale follows age linearly: at half of maxAge the tree sits halfway between minScale and
    /// maxScale on every axis.
    /// </summary>
    private void UpdateScale()
    {
        float rate = age / maxAge;
        Vector3 scale = new Vector3();
        float s = Mathf.Lerp(minScale, maxScale, rate);
        scale.Set(s, s, s);
        transform.localScale = scale;
    }

    public void UpdateInvoke()
    {
        // Age stops at maxAge, which also caps the scale at maxScale.
        if (age < maxAge)
        {
            age += timeDelta;
            if (age > maxAge) { age = maxAge; }
        }

        UpdateScale();

        // The three ratios are summed and compared with fulfillRatio * 3. With fulfillRatio 0.8,
        // water, bugs and fertilization each at 80% give 2.4 / 2.4 = 1, and all at 40% give 0.5.
        float minParameter = fulfillRatio * 3f;
        float waterRatio = (water / maxWater);
        float bugsRatio = (bugs / maxBugs);
        float fertilizationRatio = (fertilization / maxFertilization);
        float parameters = waterRatio + fertilizationRatio + bugsRatio;
        quality = parameters / minParameter;
        quality = Mathf.Clamp(quality, 0f, 1);

        // Draining happens after quality is computed, so this tick's fruit growth uses the stocks
        // as they were before this tick's consumption.
        fertilization -= fertilizerUseRatio * timeDelta;
        if (fertilization <= 0f) { fertilization = 0f; }
        bugs -= bugsUseRatio * timeDelta;
        if (bugs <= 0f) { bugs = 0f; }
        water -= waterUseRatio * timeDelta;
        if (water <= 0f) { water = 0f; }

        // Example: fruitRatio 0.5, timeDelta 1 and quality 0.5 add 0.25 fruit per tick, up to
        // maxFruit.
        fruit += fruitRatio * timeDelta * Quality;
        fruit = Mathf.Clamp(fruit, 0f, maxFruit);
    }

}
