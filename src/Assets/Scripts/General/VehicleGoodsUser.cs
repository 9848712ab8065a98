/*
 * Holds one kind of goods on a vehicle and spends it on targets in range. Load adds a fixed amount
 * for each supported object, capped at maxAmount, and Unload empties the stock. Run(true) starts
 * spending only when something is loaded. Update then calls RunUpdateAction each frame; OnEnable
 * binds it either to the automatic drain or to a drain that waits for Trigger. The drain applies
 * the goods to every target gathered by the physics trigger callbacks, lowers the amount by
 * useRate per second and stops the run at zero.
 */
using UnityEngine;

using VR.Events;
using System;
using System.Collections.Generic;

public class VehicleGoodsUser : MonoBehaviour {

	public Vehicle vehicle;
    [HideInInspector]
    public DynamicObject.DynamicObjectType loadedType;

    bool isRunning;

    public enum VehicleGoodsUserRunType
    {
        VGURT_AUTOMATIC, VGURT_TRIGGER
    }
    public enum VehicleGoodsUserType
    {
        VGUT_INSTANT, VGUT_TIMED
    }

    public DynamicObject.DynamicObjectType[] supportedTypes = new DynamicObject.DynamicObjectType[0];
    [Tooltip("Usage ratio of the goods per second. If there are 8 goods on the vehicle, then settings this to 8 means that it'll deplete those goods in 1 second.")]
    [SerializeField]
    float useRate = 0f;

    [Tooltip("Convert ratio per object used.")]
    [SerializeField]
    float amountPerObject = 0f;

    [Tooltip("Max amount of the goods that can be loaded")]
    [SerializeField]
    float maxAmount = 0f;

    /// <summary>
    /// amount is the current stock: Load clamps it at maxAmount and the drain clamps it at zero.
    /// </summary>
    float lastAmount = 0f, amount = 0f;
    

    [Tooltip("The type decides on whether the usage should be instant on all the target or not.")]
    [SerializeField]
    VehicleGoodsUserType userType;

    [Tooltip("Decides on whether the trigger is checked before using any goods from the vehicle on running.")]
    [SerializeField]
    VehicleGoodsUserRunType runType;

    [Tooltip("Which users should be the targets of this user.")]
    [SerializeField]
    VehicleGoodsTarget.VehicleGoodsTargetType[] targetTypes;

    bool trigger;
    /// <summary>
    /// Setting the same value again does nothing. A real change raises OnTriggerOn when switching
    /// on and OnTriggerOff when switching off. In trigger run mode the goods are only spent while
    /// this is true.
    /// </summary>
    public bool Trigger { 
        get { return trigger; }
        set { if(value == this.trigger) return;
                this.trigger = value;
            if (trigger) 
                OnTriggerOn.SafeInvoke(this);
            if (!trigger) 
                OnTriggerOff.SafeInvoke(this);
            }
    }

    public float Amount
    {
        get { return amount; }
    }

    public float FillRatio
    {
        get { return amount / maxAmount; }
    }
    public float UseRate
    {
        get { return useRate; }
    }

    public VehicleGoodsUserType Type
    {
        get { return userType; }
    }

    public AudioClip loadSound;

    public System.Action RunUpdateAction;

    /// <summary>
    /// Targets in range that match one of targetTypes and accepted the loaded type when they
    /// entered; the trigger callbacks fill and empty it.
    /// </summary>
    List<VehicleGoodsTarget> targetList = new List<VehicleGoodsTarget>();

    //Events
    public VehicleGoodsUserEvent OnLoad;
    public VehicleGoodsUserEvent OnUnload;
    public VehicleGoodsUserEvent OnRunStart;
    public VehicleGoodsUserEvent OnRunStop;
    public VehicleGoodsUserEvent OnEmpty;
    public VehicleGoodsUserEvent OnUpdate;
    public VehicleGoodsUserEvent OnTriggerOn;
    public VehicleGoodsUserEvent OnTriggerOff;

    
    public void OnEnable()
    {
        if (supportedTypes.Length == 0)
            Debug.Log("[VehicleGoodsUser] Uh oh, the vehicle supports no types of liquid.");

        switch (runType)
        {
            case VehicleGoodsUserRunType.VGURT_AUTOMATIC:
                RunUpdateAction = RunUpdateAutomatic;
                break;
            case VehicleGoodsUserRunType.VGURT_TRIGGER:
                RunUpdateAction = RunUpdateTrigger;
                break;
        }
    }
    public void OnDisable()
    {
    }

    //Returns if the type is supported
    public bool DoesSupport(DynamicObject.DynamicObjectType type)
    {
        // An empty supportedTypes makes every Load fail, which OnEnable logs.
        foreach(DynamicObject.DynamicObjectType t in supportedTypes)
        {
            if (t == type)
                return true;
        }
        return false;
    }

    //Tries to load the type
    public bool Load(DynamicObject.DynamicObjectType type)
    {
        // Load replaces loadedType but adds to whatever amount is already there. Example:
        // amountPerObject 3 and maxAmount 8 give 3, then 6, then 8 after three loads, because 9 is
        // clamped.
        if (DoesSupport(type))
        {
            loadedType = type;
            amount += amountPerObject;
            if (amount > maxAmount)
                amount = maxAmount;
            if (loadSound != null)
                VR_GameSystem.Inst.Audio.Play(loadSound, this.gameObject);
            OnLoad.SafeInvoke(this);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Unload does not stop a run. If running, the next drain step finds the amount at or below
    /// zero, raises OnEmpty and stops; in trigger mode this waits until Trigger is on.
    /// </summary>
    public void Unload()
    {
        loadedType = DynamicObject.DynamicObjectType.DOT_UNKNOWN;
        amount = 0f;
        OnUnload.SafeInvoke(this);
    }

    bool CheckIfCanRun()
    {
        if (amount <= 0) return false;
        return true;
    }

    /// <summary>
    /// A call that repeats the current state is ignored. Starting needs a positive amount,
    /// otherwise nothing happens and no event fires. Stopping raises OnRunStop and also clears
    /// Trigger, which raises OnTriggerOff if it was on.
    /// </summary>
    public void Run(bool value)
    {
        if (value == isRunning) return;
        if (value)
        {
            if (CheckIfCanRun())
            {
                OnRunStart.SafeInvoke(this);
                isRunning = true;
            }
        }
        else
        {
            OnRunStop.SafeInvoke(this);
            isRunning = false;
            Trigger = false;
        }
    }

    /// <summary>
    /// Targets get ApplyGoods before this frame's amount is subtracted. Example: useRate 2 and
    /// amount 1 empty the stock after half a second; the amount is then clamped to 0, OnEmpty fires
    /// and Run(false) ends the updates.
    /// </summary>
    void RunUpdateAutomatic()
    {
        foreach (VehicleGoodsTarget goodsTarget in targetList)
        {
            goodsTarget.ApplyGoods(this);
        }
        amount -= UseRate * Time.deltaTime;
        OnUpdate.SafeInvoke(this);
        if (amount <= 0f)
        {
            amount = 0f;
            OnEmpty.SafeInvoke(this);
            Run(false);
        }

    }

    void RunUpdateTrigger()
    {
        if(Trigger)
        {
            RunUpdateAutomatic();
        }
    }
     
    public void Update()
    {
        if (isRunning)
        {
            RunUpdateAction();
        }
    }

    /// <summary>
    /// Linear scan of targetTypes; an empty array accepts no target.
    /// </summary>
    bool IsGoodsTargetSupported(VehicleGoodsTarget goodsTarget)
    {
        foreach(VehicleGoodsTarget.VehicleGoodsTargetType t in targetTypes)
        {
            if (t == goodsTarget.targetType) return true;
        }
        return false;
    }

    /// <summary>
    /// A target joins only if loadedType matches at the moment it enters. Loading a type later does
    /// not add targets that are already inside.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        VehicleGoodsTarget vgTarget = col.gameObject.GetComponent<VehicleGoodsTarget>();
        if(vgTarget != null)
        {
            if (!IsGoodsTargetSupported(vgTarget)) return;
            if(vgTarget.DoesSupport(loadedType))
            {
                targetList.Add(vgTarget);
                vgTarget.SetInRange(this);
                Debug.Log("[VehicleGoodsUser] " + col.gameObject.name + "'s Trigger in range!");
            }
        }
    }
    /// <summary>
    /// Exit skips the loaded-type check, so SetOutOfRange is called on any accepted target that
    /// leaves. Remove does nothing if the target was never added.
    /// </summary>
    public void OnTriggerExit(Collider col)
    {
        VehicleGoodsTarget vgTarget = col.gameObject.GetComponent<VehicleGoodsTarget>();
        if (vgTarget != null)
        {
            if (!IsGoodsTargetSupported(vgTarget)) return;
            vgTarget.SetOutOfRange(this);
            targetList.Remove(vgTarget);
            Debug.Log("[VehicleGoodsUser] " + col.gameObject.name + "'s Trigger has left the collision.");
        }
    }

}
