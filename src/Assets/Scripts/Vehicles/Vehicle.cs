/*
 * Base component for every vehicle. It holds the vehicle's type, display data and references to
 * its optional subsystems. It also forwards its own spawn and despawn events to the game-wide
 * events, and passes Unity collision and trigger callbacks to any delegates other scripts assign.
 * Enabling counts as spawning and disabling as despawning, so the global events see each
 * activation. HideToGarage detaches any attached implement and then destroys the object.
 */
using UnityEngine;
using VR;
using VR.Events;

public class Vehicle : MonoBehaviour
{
    public delegate void OnCollisionDelegate(Collision col);
    public delegate void OnTriggerDelegate(Collider col);
    
    public enum VehicleType
    {
        VT_NONE = 0,
        VT_BOX_TRAILER,
        VT_GRAIN_TRAILER,
        VT_TRACTOR,
        VT_COMBINE_HAVERSTER,
        VT_SPRINKLER,
        VT_FERTILIZER_DISPENSER,
        VT_GRAIN_DISPENSER,
        VT_RAKER,
        VT_WEED_TRIMMER,
        VT_GROUND_MIXER,
        VT_WATER_TANK,
        VT_UNKNOWN,
        VT_ANIMAL_TRAILER
    }

    /// <summary>
    /// Display names in the same order as VehicleType. Entry n belongs to the enum value n, so
    /// adding a type means adding a name at the same position.
    /// </summary>
    public static string[] typeNames = new string[]
    {
        "Brak Typu",
        "Naczepa",
        "Kontener przewoźny",
        "Traktor",
        "Kombajn",
        "Zraszacz",
        "Rozsiewacz nawozów",
        "Rozsiewacz nasion",
        "Zgrabiarka",
        "Kosiarka",
        "Kultywator",
        "Cysterna",
        "Typ nieznany",
        "Transport zwierząt",
    };

    /// <summary>
    /// Each known type maps to its matching index, for example VT_TRACTOR (3) gives typeNames[3].
    /// Any value outside the enum falls to the default and returns "NO_TYPE".
    /// </summary>
    public static string TypeToString(Vehicle.VehicleType type)
    {
        switch (type)
        {
            case VehicleType.VT_NONE: return typeNames[0];
            case VehicleType.VT_BOX_TRAILER: return typeNames[1];
            case VehicleType.VT_GRAIN_TRAILER: return typeNames[2];
            case VehicleType.VT_TRACTOR: return typeNames[3];
            case VehicleType.VT_COMBINE_HAVERSTER: return typeNames[4];
            case VehicleType.VT_SPRINKLER: return typeNames[5];
            case VehicleType.VT_FERTILIZER_DISPENSER: return typeNames[6];
            case VehicleType.VT_GRAIN_DISPENSER: return typeNames[7];
            case VehicleType.VT_RAKER: return typeNames[8];
            case VehicleType.VT_WEED_TRIMMER: return typeNames[9];
            case VehicleType.VT_GROUND_MIXER: return typeNames[10];
            case VehicleType.VT_WATER_TANK: return typeNames[11];
            case VehicleType.VT_UNKNOWN: return typeNames[12];
            case VehicleType.VT_ANIMAL_TRAILER: return typeNames[13];
            default:
                return "NO_TYPE";
        }
    }

    /// <summary>
    /// The subsystem references below may be null when a vehicle lacks that feature; HideToGarage
    /// checks attachmentSlot before using it.
    /// </summary>
    public VehicleType type;
    public VehicleMovement vehicleMovement;
    public VehicleGoodsUser goodsUser;
    public AttachmentSlot attachmentSlot;
    public ObjectCarrier objectCarrier;
    public FarmFieldWorker farmFieldWorker;
    public Sprite vehicleImage;
    public string vehicleName;
    [TextArea(2, 6)]
    public string vehicleDescription;

    // Events
    public VehicleEvent OnVehicleSpawn;
    public VehicleEvent OnVehicleDespawn;

    VR_GameSystem gs;

    /// <summary>
    /// Hidden from the inspector because other scripts set them at runtime. Each one is null until
    /// a listener is assigned.
    /// </summary>
    [HideInInspector]
    public OnCollisionDelegate onCollisionEnter;
    [HideInInspector]
    public OnCollisionDelegate onCollisionExit;
    [HideInInspector]
    public OnTriggerDelegate onTriggerEnter;
    [HideInInspector]
    public OnTriggerDelegate onTriggerExit;

    private bool canHideToGarage = true;

    public void HideToGarage()
    {
        if (canHideToGarage)
        {
            // Whatever hangs on this vehicle's slot is detached before the vehicle is destroyed.
            if (attachmentSlot != null && attachmentSlot.Attached != null)
            {
                attachmentSlot.Attached.slot.Detach();
            }

            Destroy(gameObject);
        }
    }

    public void OnEnable()
    {
        // The game system is looked up only once and then reused on later enables.
        if(gs == null)
        {
            gs = VR_GameSystem.Inst;
        }

        // Listeners are added on each enable and removed on each disable, so they are registered
        // once per enabled period. The spawn event is raised only after forwarding is in place, so
        // the global event receives it.
        OnVehicleSpawn.AddListener(gs.Events.OnVehicleSpawn.Invoke);
        OnVehicleDespawn.AddListener(gs.Events.OnVehicleDespawn.Invoke);
        OnVehicleSpawn.SafeInvoke(this);
    }

    public void OnDisable()
    {
        // Despawn is raised before the forwarding listeners are removed, so the global despawn
        // event still receives this vehicle.
        OnVehicleDespawn.SafeInvoke(this);

        // If OnDisable runs before OnEnable has cached the game system, the listener removal is
        // skipped.
        if (gs != null)
        {
            OnVehicleSpawn.RemoveListener(gs.Events.OnVehicleSpawn.Invoke);
            OnVehicleDespawn.RemoveListener(gs.Events.OnVehicleDespawn.Invoke);
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        // Unity calls this whether or not anyone subscribed, so the null check keeps it from
        // invoking an empty delegate; the other three forwarders do the same.
        if(onCollisionEnter != null)
        {
            onCollisionEnter(col);
        }
    }

    public void OnCollisionExit(Collision col)
    {
        if (onCollisionExit != null)
        {
            onCollisionExit(col);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (onTriggerEnter != null)
        {
            onTriggerEnter(col);
        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (onTriggerExit != null)
        {
            onTriggerExit(col);
        }
    }
}
