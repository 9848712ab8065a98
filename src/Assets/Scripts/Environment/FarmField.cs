/*
 * Tracks one farm plot's plowing, water, fertilizer, bug and crop levels, each clamped to 0..1,
 * and announces every change through its own event. Action methods adjust a level and then raise
 * the matching event. The trigger callbacks raise enter and leave events when a player-tagged
 * collider crosses the plot's trigger. While the component is enabled, each local event is chained
 * into the matching event on the game system's shared event hub. OnEnable therefore needs
 * VR_GameSystem.Inst to be set.
 */
using UnityEngine;

using VR.Events;

public class FarmField : MonoBehaviour
{
    /// <summary>
    /// Serialized so a plot's starting levels can be set in the inspector; the methods below keep
    /// each level within 0..1.
    /// </summary>
    [SerializeField]
    private float plowQuality;
    [SerializeField]
    private float water;
    [SerializeField]
    private float fertilization;
    [SerializeField]
    private float bugs;
    [SerializeField]
    private float crops;

    public FarmFieldEvent OnPlayerEnterFarm;
    public FarmFieldEvent OnPlayerLeaveFarm;

    /// <summary>
    /// Hidden in the inspector because these events are raised only from code by the action
    /// methods.
    /// </summary>
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldPlow;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldWater;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldFertilize;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldBug;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldCrops;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldCollectCrops;

    /// <summary>
    /// Cached on first enable, so OnDisable removes listeners from the same hub they were added to.
    /// </summary>
    private VR_GameSystem gs;

    /// <summary>
    /// Only the first player-tagged entry raises an enter event, and a leave event is raised only
    /// while this flag is set.
    /// </summary>
    private bool playerInField = false;

    public float PlowQuality { get { return plowQuality; } }
    public float Water { get { return water; } }
    public float Fertilization { get { return fertilization; } }
    public float Bugs { get { return bugs; } }
    public float Crops { get { return crops; } }


    public void Plow(float amount = 1f)
    {
        // Example: 0.7 plus the default 1 gives 1.7, which is clamped to 1. The event fires even
        // when the level is already at its limit.
        plowQuality = Mathf.Clamp(plowQuality + amount, 0f, 1f);

        OnFarmFieldPlow.SafeInvoke(this);
    }
    public void ApplyWater(float amount = 1f)
    {
        water = Mathf.Clamp(water + amount, 0f, 1f);

        OnFarmFieldWater.SafeInvoke(this);
    }
    public void ApplyFertilizer(float amount = 1f)
    {
        fertilization = Mathf.Clamp(fertilization + amount, 0f, 1f);

        OnFarmFieldFertilize.SafeInvoke(this);
    }
    public void ApplyBug(float amount = 1f)
    {
        bugs = Mathf.Clamp(bugs + amount, 0f, 1f);

        OnFarmFieldBug.SafeInvoke(this);
    }
    public void GrowCrop(float amount = 1f)
    {
        crops = Mathf.Clamp(crops + amount, 0f, 1f);

        OnFarmFieldCrops.SafeInvoke(this);
    }
    public void HarvestCrop(float amount = 1f)
    {
        // Harvesting 0.3 from 0.5 leaves 0.2, and harvesting more than remains stops at 0.
        crops = Mathf.Clamp(crops - amount, 0f, 1f);

        OnFarmFieldCollectCrops.SafeInvoke(this);
    }


    public void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }

        // The hub event's Invoke is passed as a method group, so OnDisable's RemoveListener with
        // the same group matches it.
        OnPlayerEnterFarm.AddListener(gs.Events.OnPlayerEnterFarm.Invoke);
        OnPlayerLeaveFarm.AddListener(gs.Events.OnPlayerLeaveFarm.Invoke);
        OnFarmFieldPlow.AddListener(gs.Events.OnFarmFieldPlow.Invoke);
        OnFarmFieldWater.AddListener(gs.Events.OnFarmFieldWater.Invoke);
        OnFarmFieldFertilize.AddListener(gs.Events.OnFarmFieldFertilize.Invoke);
        OnFarmFieldBug.AddListener(gs.Events.OnFarmFieldBug.Invoke);
        OnFarmFieldCrops.AddListener(gs.Events.OnFarmFieldCrops.Invoke);
        OnFarmFieldCollectCrops.AddListener(gs.Events.OnFarmFieldCollectCrops.Invoke);
    }

    public void OnDisable()
    {
        if (gs != null)
        {
            OnPlayerEnterFarm.RemoveListener(gs.Events.OnPlayerEnterFarm.Invoke);
            OnPlayerLeaveFarm.RemoveListener(gs.Events.OnPlayerLeaveFarm.Invoke);
            OnFarmFieldPlow.RemoveListener(gs.Events.OnFarmFieldPlow.Invoke);
            OnFarmFieldWater.RemoveListener(gs.Events.OnFarmFieldWater.Invoke);
            OnFarmFieldFertilize.RemoveListener(gs.Events.OnFarmFieldFertilize.Invoke);
            OnFarmFieldBug.RemoveListener(gs.Events.OnFarmFieldBug.Invoke);
            OnFarmFieldCrops.RemoveListener(gs.Events.OnFarmFieldCrops.Invoke);
            OnFarmFieldCollectCrops.RemoveListener(gs.Events.OnFarmFieldCollectCrops.Invoke);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (playerInField) { return; }

        if (col.gameObject.CompareTag(GameObjectTags.Player))
        {
            playerInField = true;
            OnPlayerEnterFarm.SafeInvoke(this);
        }
    }
    public void OnTriggerExit(Collider col)
    {
        if (!playerInField) { return; }

        if (col.gameObject.CompareTag(GameObjectTags.Player))
        {
            playerInField = false;
            OnPlayerLeaveFarm.SafeInvoke(this);
        }
    }
}
