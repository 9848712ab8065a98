/*
 * Receives goods from a VehicleGoodsUser. supportedTypes lists the accepted types and their
 * events, and the target tracks one user in range at a time. ApplyGoods looks up the user's loaded
 * type and passes its rate to the matching case's event, then raises OnApplyGoods.
 */
using UnityEngine;

using VR.Events;


public class VehicleGoodsTarget : MonoBehaviour
{
    public VehicleGoodsTargetType targetType;

    public enum VehicleGoodsTargetType
    {
        VGTT_SPRAY,
        VGTT_USE
    }


    /// <summary>
    /// Event that is invoked when goods are applied to the target.
    /// </summary>
    [SerializeField]
    private VehicleGoodsUserTargetEvent OnApplyGoods;

    [SerializeField]
    private VehicleGoodsUserTargetEvent InRangeOfVehicleGoodsUser;

    [SerializeField]
    private VehicleGoodsUserTargetEvent OutOfRangeOfVehicleGoodsUser;

    private VehicleGoodsUser user;

    public VehicleGoodsCase[] supportedTypes = new VehicleGoodsCase[0];

    public void OnEnable()
    {
        if (supportedTypes.Length == 0)
        {
            Debug.Log("[VehicleGoodsTarget] Uh oh, the vehicle supports no types of liquid.");
        }
    }

    /// <summary>
    /// With duplicate types the first matching entry wins. Returns null when the type is not
    /// supported.
    /// </summary>
    public VehicleGoodsCase GetVehicleGoodsCase(DynamicObject.DynamicObjectType type)
    {
        foreach (VehicleGoodsCase vgc in supportedTypes)
        {
            if (vgc.type == type)
            {
                return vgc;
            }
        }
        return null;
    }

    /// <summary>
    /// Gives the same answer as checking GetVehicleGoodsCase for null, without returning the case.
    /// </summary>
    public bool DoesSupport(DynamicObject.DynamicObjectType type)
    {
        foreach (VehicleGoodsCase vgc in supportedTypes)
        {
            if (vgc.type == type)
            {
                return true;
            }
        }
        return false;
    }


    public void SetInRange(VehicleGoodsUser vgu)
    {
        // A new user replaces any previous one without raising the out-of-range event for the old
        // one.
        user = vgu;
        InRangeOfVehicleGoodsUser.SafeInvoke(user, this);
    }
    public void SetOutOfRange(VehicleGoodsUser vgu)
    {
        // A user leaving range is ignored unless it is the current one, so an older user cannot
        // clear a newer one.
        if (user != vgu)
        {
            return;
        }

        OutOfRangeOfVehicleGoodsUser.SafeInvoke(user, this);

        user = null;
    }

    public void OnDisable()
    {

    }

    /// <summary>
    /// Instant users deliver UseRate per call. Other users deliver UseRate * Time.deltaTime, so
    /// calling once per frame adds up to UseRate per second; for example UseRate 2 at 50 fps gives
    /// 0.04 per call. OnApplyGoods fires even when the loaded type is unsupported.
    /// </summary>
    public void ApplyGoods(VehicleGoodsUser user)
    {
        VehicleGoodsCase goodsCase = GetVehicleGoodsCase(user.loadedType);
        if(goodsCase != null)
        {
            if (user.Type == VehicleGoodsUser.VehicleGoodsUserType.VGUT_INSTANT)
            {
                goodsCase.ApplyGoods.Invoke(user.UseRate);
            }
            else
            {
                goodsCase.ApplyGoods.Invoke(user.UseRate * Time.deltaTime);
            }
        }
        this.OnApplyGoods.SafeInvoke(user, this);
    }
}
