/*
 * World-space panel tied to one vehicle in a garage spawn area; its camera facer is aimed at that
 * vehicle. Init binds the panel to the vehicle and the area and subscribes to the vehicle's
 * despawn event and the area's leave event. Either event destroys the panel, and OnDestroy drops
 * both subscriptions. A button can ask the vehicle to hide itself in the garage.
 */
using UnityEngine;
using UnityEngine.Events;

public class VehicleGarageHiderUI : MonoBehaviour
{
    [SerializeField]
    private CanvasCameraFacer cameraFacer;
    [SerializeField]
    private AudioClip vehicleHideClip;

    private Vehicle _vehicle;
    public Vehicle vehicle { get { return _vehicle; } }

    private VehicleGarageSpawnArea _spawnArea;

    /// <summary>
    /// Set on the first destroy request, so later requests from the button, the despawn event or
    /// the leave event do not destroy the object again.
    /// </summary>
    private bool blockDestroy = false;
    
    #region Init

    public void Init(VehicleGarageSpawnArea spawnArea, Vehicle vehicle)
    {
        // Unsubscribing first lets Init be called again for another vehicle without leaving old
        // listeners; both arguments must be non-null.
        if (_vehicle != null)
            _vehicle.OnVehicleDespawn.RemoveListener(OnVehicleDespawn);
        if (_spawnArea != null)
            _spawnArea.OnVehicleLeaveGarageArea.RemoveListener(OnVehicleLeaveGarageArea);

        _vehicle = vehicle;
        _spawnArea = spawnArea;
        
        cameraFacer.target = _vehicle.GetComponent<Transform>();

        _vehicle.OnVehicleDespawn.AddListener(OnVehicleDespawn);
        _spawnArea.OnVehicleLeaveGarageArea.AddListener(OnVehicleLeaveGarageArea);
    }
    #endregion

    #region Destroy

    void OnDestroy()
    {
        if (_vehicle != null)
            _vehicle.OnVehicleDespawn.RemoveListener(OnVehicleDespawn);
        if (_spawnArea != null)
            _spawnArea.OnVehicleLeaveGarageArea.RemoveListener(OnVehicleLeaveGarageArea);
    }

    //Called by UI directly
    public void SafeDestroy()
    {   
        if (!blockDestroy)
        {
            blockDestroy = true;
            Destroy(gameObject);
        }
    }

    //Override the destroy method
    void Destroy()
    {
        if (!blockDestroy)
        {
            //Sound when vehicle has been hidden.
            if (vehicleHideClip != null)
            {
                VR_GameSystem.Inst.Audio.Play(vehicleHideClip);
            }

            blockDestroy = true;
            Destroy(gameObject);
        }
    }
    #endregion

    #region Events
    void OnVehicleLeaveGarageArea(VehicleGarageSpawnAreaEventInfo info)
    {
        // The area raises this event for every vehicle that leaves, so only this panel's vehicle
        // counts.
        if (info.vehicle == _vehicle) Destroy();
    }
    void OnVehicleDespawn(Vehicle vehicle)
    {
        SafeDestroy();
    }
    #endregion

    #region UI Button Interactive
    public void HideVehicleToGarage()
    {
        if (_vehicle == null) 
        {
            Debug.LogError("[VehicleGarageHiderUI] The vehicle to hide is null!");
            return;
        }
        _vehicle.HideToGarage();
    }

    #endregion
}
