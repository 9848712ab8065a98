/*
 * Binds one UI row to a shed slot chosen by index and shows that slot's name and fill level.
 * Changing SlotID or enabling the object resolves the index against
 * VR_GameSystem.Inst.GC.shed.slots. The Owner setter moves the slot's add, remove and amount
 * listeners from the old slot to the new one. The text then refreshes whenever the slot reports a
 * change. Disabling sets the owner to null, so a hidden row receives no events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShedSlotUI : MonoBehaviour {
    private ShedSlot owner;

    [HideInInspector]
    [SerializeField]
    private int slotID;
    /// <summary>
    /// Reassigning the same ID does nothing, so the owner is only reloaded on a real change.
    /// </summary>
    public int SlotID {
        get { return slotID; }
        set {
            if (slotID != value) {
                slotID = value;
                ReloadOwner();
            }
        }
    }
    public ShedSlot Owner {
        get { return owner; }
        // Listeners are detached from the previous slot before the swap, so an old slot can never
        // update this row after it has been replaced.
        private set {
            if (owner == value) {
                return;
            }

            if (owner != null) {
                RemoveListenersFromOwner();
            }
            owner = value;
            if (owner != null) {
                AddListenersToOwner();
                nameText.text = owner.name;
            } else {
                nameText.text = "NULL";
            }
        }
    }

    public Text amountText;
    public Text nameText;

    void AddListenersToOwner() {
        owner.OnObjectAdd.AddListener(UpdateUI);
        owner.OnObjectRemove.AddListener(UpdateUI);
        owner.OnAmountChange.AddListener(UpdateUI);
    }
    void RemoveListenersFromOwner() {
        owner.OnObjectAdd.RemoveListener(UpdateUI);
        owner.OnObjectRemove.RemoveListener(UpdateUI);
        owner.OnAmountChange.RemoveListener(UpdateUI);
    }
    public void ReloadOwner() {
        // Clearing first means that a negative or out-of-range ID leaves the row with no owner,
        // showing "NULL".
        Owner = null;
        if (slotID < 0) {
            return;
        }
        ShedSlot[] slots = VR_GameSystem.Inst.GC.shed.slots;
        // With 3 slots, IDs 0 to 2 are valid and ID 3 logs this error.
        if (slots.Length <= slotID) {
            Debug.LogError("[ShedSlotUI] : slot of ID " + slotID + " doesn't exist in ShedStorage.");
            return;
        }
        Owner = slots[slotID];
    }
    public void OnEnable() {
        ReloadOwner();
        // The listeners only fire on later changes, so the current amount has to be pushed once
        // here.
        UpdateUI();
    }
    public void OnDisable() {
        Owner = null;
    }
    void UpdateUI() {
        if (owner == null) {
            return;
        }
        if (owner.isUnlimited) {
            amountText.text = "∞";
        } else {
            // Shows the current and maximum counts, for example "4/10".
            amountText.text = owner.Amount + "/" + owner.max;
        }
    }
    /// <summary>
    /// Matches the add and remove event signatures, which pass the changed object; the object
    /// itself is not needed.
    /// </summary>
    void UpdateUI(DynamicObject dobj) {
        UpdateUI();
    }

    /// <summary>
    /// Needs an owner; with none assigned, the call dereferences null.
    /// </summary>
    public void Withdraw() {
        owner.Remove();
    }
}
