/*
 * Garage trigger volume that tracks which vehicle is inside and reports vehicles entering and
 * leaving. On enable it registers with the game's vehicle registry and forwards its own enter and
 * leave events to the matching global events; disabling undoes both. A collider is resolved to a
 * vehicle through its attached rigidbody.
 */
using UnityEngine;

using VR.Events;


public class VehicleGarageSpawnArea : MonoBehaviour
{
    //======Variables==========
    public Transform target;
    Vehicle vehicle;

    public Vehicle VehicleInArea { get { return vehicle; } set { vehicle = value; } }

    //======Events=============
    public GarageSpawnAreaEvent OnVehicleEnterGarageArea;
    public GarageSpawnAreaEvent OnVehicleLeaveGarageArea;
    
    void OnEnable()
    {
        if (gs == null)
            gs = VR_GameSystem.Inst;

        gs.GC.vehicles.AddSpawnArea(this);
        // Invoke is passed as a method group. The removal in OnDisable builds an equal delegate to
        // the same method and object, so it finds this listener.
        OnVehicleEnterGarageArea.AddListener(gs.Events.OnVehicleEnterGarageArea.Invoke);
        OnVehicleLeaveGarageArea.AddListener(gs.Events.OnVehicleLeaveGarageArea.Invoke);
    }

    void OnDisable()
    {
        if (gs != null)
        {
            gs.GC.vehicles.RemoveSpawnArea(this);
            OnVehicleEnterGarageArea.RemoveListener(gs.Events.OnVehicleEnterGarageArea.Invoke);
            OnVehicleLeaveGarageArea.RemoveListener(gs.Events.OnVehicleLeaveGarageArea.Invoke);
        }
    }

    //====Trigger events===========
    void OnTriggerEnter(Collider col)
    {
        // Trigger colliders and colliders without a rigidbody are ignored. Looking up the
        // rigidbody's object lets any child collider of a vehicle count as that vehicle.
        if (col.isTrigger)
        {
            return;
        }
        
        if (col.attachedRigidbody == null)
        {
            return;
        }
        

        Vehicle vehicle = col.attachedRigidbody.gameObject.GetComponent<Vehicle>();
        if (vehicle == null)
        {
            return;
        }
        // The newest vehicle to enter replaces the tracked one.
        this.vehicle = vehicle;
        OnVehicleEnterGarageArea.SafeInvoke(new VehicleGarageSpawnAreaEventInfo(this, vehicle));
    }

    void OnTriggerExit(Collider col)
    {
        if (col.isTrigger)
        {
            return;
        }
        
        if (col.attachedRigidbody == null)
        {
            return;
        }

        Vehicle vehicle = col.attachedRigidbody.gameObject.GetComponent<Vehicle>();
        if (vehicle == null)
        {
            return;
        }
        // The leave event fires for any vehicle, but the tracked vehicle is cleared only when it
        // is the one leaving.
        OnVehicleLeaveGarageArea.SafeInvoke(new VehicleGarageSpawnAreaEventInfo(this, vehicle));
        if (vehicle == this.vehicle)
        {
            this.vehicle = null;
        }
    }

    void Spawn(GameVehicle gv)
    {
    }
    void Despawn()
    {
    }
   

    VR_GameSystem gs;
}
public class VehicleGarageSpawnAreaEventInfo
{
    public VehicleGarageSpawnArea spawnArea = null;
    public Vehicle vehicle = null;

    public VehicleGarageSpawnAreaEventInfo(VehicleGarageSpawnArea _spawnArea, Vehicle _vehicle)
    {
        spawnArea = _spawnArea;
        vehicle = _vehicle;
    }
}
