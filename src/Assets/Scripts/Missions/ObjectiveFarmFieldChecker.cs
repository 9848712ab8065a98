/*
 * Tracks which farm field the player is in through global enter and leave events, and marks the
 * objective fulfilled by a check chosen by type. The enter types count entries against
 * targetEnterAmount: one counts every entry, the other counts only distinct fields. The field
 * types subscribe to the matching change event of the field on entry and unsubscribe on leave.
 * Each change compares the field's value with targetAmount, a fraction from 0 to 1. farmField
 * remembers the field the player is in, so OnDestroy can unsubscribe from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectiveFarmFieldChecker : MonoBehaviour
{
    public enum ObjectiveFarmFieldCheckerType
    {
        OFFC_COLLECT_CROPS,
        OFFC_FERTILIZER,
        OFFC_WATER,
        OFFC_WEEDS,
        OFFC_PLOW,
        OFFC_ENTER_FARM_FIELD,
        OFFC_UNIQUE_ENTER_FARM_FIELD,
        OFFC_BUG,
        OFFC_CROPS
    }

#pragma warning disable
    public MissionObjectiveProxy mop;
#pragma warning restore

    VR_GameSystem gs;

    /*  Variable: targetAmount
		In percentage 0.0f to 1.0f
	*/
    [Tooltip("In percentage 0.0f to 1.0f")]
    public float targetAmount;

    public ObjectiveFarmFieldCheckerType type;

    /// <summary>
    /// Field the player is in now, or null after leaving.
    /// </summary>
    FarmField farmField;

    /*  Variable: targetEnterAmount
        Used by the Uique Enter Farm Field type.
    */
    [Tooltip("Used by the Uique Enter Farm Field type.")]
    public int targetEnterAmount;

    /// <summary>
    /// Used by both enter types and not reset on enable.
    /// </summary>
    int currentEnterAmount;

    /// <summary>
    /// Fields already counted by the unique enter type; this list is never cleared.
    /// </summary>
    List<FarmField> visitedFarmFields = new List<FarmField>();

    private void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }
        gs.Events.OnPlayerEnterFarm.AddListener(OnPlayerEnterFarm);
        gs.Events.OnPlayerLeaveFarm.AddListener(OnPlayerLeaveFarm);
    }

    private void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnPlayerEnterFarm.RemoveListener(OnPlayerEnterFarm);
            gs.Events.OnPlayerLeaveFarm.RemoveListener(OnPlayerLeaveFarm);
        }
    }

    /// <summary>
    /// Removes the per-field listener if the component is destroyed while the player is inside a
    /// field.
    /// </summary>
    private void OnDestroy()
    {
        if (farmField != null)
            OnPlayerLeaveFarm(farmField);
    }

    void OnPlayerEnterFarm(FarmField farm)
    {
        // Set before the checks, so it is recorded even when an enter check returns early.
        farmField = farm;

        if(type == ObjectiveFarmFieldCheckerType.OFFC_ENTER_FARM_FIELD)
        {
            // Example: with targetEnterAmount 3, entering the same field three times fulfils the
            // objective.
            currentEnterAmount++;
            if (currentEnterAmount >= targetEnterAmount)
            {
                mop.objective.Fulfilled = true;
                // Returning skips the field subscription, which the enter types do not use.
                return;
            }
        }

        // Entering a field already visited does not count. Example: entering A, A, then B gives a
        // count of 2.
        if (type == ObjectiveFarmFieldCheckerType.OFFC_UNIQUE_ENTER_FARM_FIELD && !visitedFarmFields.Contains(farm))
        {
            visitedFarmFields.Add(farm);
            currentEnterAmount++;
            if(currentEnterAmount >= targetEnterAmount)
            {
                mop.objective.Fulfilled = true;
                return;
            }
        }

        // Subscribes only to the single field event that matches type.
        if (type == ObjectiveFarmFieldCheckerType.OFFC_PLOW)
        {
            farm.OnFarmFieldPlow.AddListener(OnFarmFieldPlow);
        }
        else if (type == ObjectiveFarmFieldCheckerType.OFFC_FERTILIZER)
        {
            farm.OnFarmFieldFertilize.AddListener(OnFarmFieldFertilize);
        }
        else if (type == ObjectiveFarmFieldCheckerType.OFFC_WATER)
        {
            farm.OnFarmFieldWater.AddListener(OnFarmFieldWater);
        }
        else if(type == ObjectiveFarmFieldCheckerType.OFFC_BUG)
        {
            farm.OnFarmFieldBug.AddListener(OnFarmFieldBug);
        }
        else if(type == ObjectiveFarmFieldCheckerType.OFFC_CROPS)
        {
            farm.OnFarmFieldCrops.AddListener(OnFarmFieldCrops);
        }
    }

    void OnFarmFieldPlow(FarmField field)
    {
            // Example: with targetAmount 0.75, a plow event in the current field fulfils the
            // objective once PlowQuality is 0.75 or more.
            if (field.PlowQuality >= targetAmount)
            {
                mop.objective.Fulfilled = true;
            }
    }

    void OnFarmFieldFertilize(FarmField field)
    {
            if (field.Fertilization >= targetAmount)
            {
                mop.objective.Fulfilled = true;
            }
    }

    void OnFarmFieldWater(FarmField field)
    {
            if (field.Water >= targetAmount)
            {
                mop.objective.Fulfilled = true;
            }
    }
    void OnFarmFieldBug(FarmField field)
    {
        // Uses the same greater-or-equal test as the other field checks, so a bug level at or
        // above the target fulfils the objective.
        if (field.Bugs >= targetAmount)
        {
            mop.objective.Fulfilled = true;
        }
    }

    void OnFarmFieldCrops(FarmField field)
    {
        if (field.Crops >= targetAmount)
            mop.objective.Fulfilled = true;
    }

    void OnPlayerLeaveFarm(FarmField farm)
    {
        // Uses the same type tests as OnPlayerEnterFarm, so it removes the listener that entry
        // added.
        if (type == ObjectiveFarmFieldCheckerType.OFFC_PLOW)
        {
            farm.OnFarmFieldPlow.RemoveListener(OnFarmFieldPlow);
        }
        else if (type == ObjectiveFarmFieldCheckerType.OFFC_FERTILIZER)
        {
            farm.OnFarmFieldFertilize.RemoveListener(OnFarmFieldFertilize);
        }
        else if (type == ObjectiveFarmFieldCheckerType.OFFC_WATER)
        {
            farm.OnFarmFieldWater.RemoveListener(OnFarmFieldWater);
        }
        else if (type == ObjectiveFarmFieldCheckerType.OFFC_BUG)
        {
            farm.OnFarmFieldBug.RemoveListener(OnFarmFieldBug);
        }
        else if (type == ObjectiveFarmFieldCheckerType.OFFC_CROPS)
        {
            farm.OnFarmFieldCrops.RemoveListener(OnFarmFieldCrops);
        }

        // Cleared so that OnDestroy does not unsubscribe a field the player has already left.
        farmField = null;
    }
}
