/*
 * Serializable pairing of a goods type with the FloatEvent that receives the applied amount and
 * the amount counted as a full fill.
 */
using System;
using UnityEngine;

using VR.Events;

[Serializable]
public class VehicleGoodsCase
{
    public DynamicObject.DynamicObjectType type;

    public FloatEvent ApplyGoods;

    [Tooltip("The amount of the goods that is required to fill 100% of the requirement.")]
    public float requiredAmountForFill;
}
