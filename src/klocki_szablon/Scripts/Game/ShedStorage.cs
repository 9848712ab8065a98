/*
 * Holds the shed inventory as ShedSlot entries matched by object type and forwards each slot's add
 * and remove events through OnObjectStore and OnObjectRemove. Items are stored by matching their
 * type against the slots and destroying the scene object, and StoreAll empties the attached
 * vehicle's carrier into the slots.
 */
using UnityEngine;
using VR.Events;
using UnityEngine.Events;

/// <summary>
/// Shed storage class. Attached to shedstorage object in ShopCenter in TrainingScene
/// </summary>
public class ShedStorage : MonoBehaviour
{
	public ShedSlot[] slots;

	public DynamicObjectEvent OnObjectStore;
	public DynamicObjectEvent OnObjectRemove;

	public GameObject languageSystem;

	public void Start()
	{
		// Initialization runs two seconds after Start, so slot names and event forwarding are not
		// in place before then, and slot events raised earlier are not forwarded.
		Invoke("Inicjalizuj", 2.0f);
	}

	public void Inicjalizuj()
	{
		if(slots.Length == 0)
			Debug.LogWarning("[ShedStorage] There are no slots added! Unexpected errors might occur.");

		for(int i = 0; i < slots.Length; i++)
		{
			slots[i].Initialize();
			slots[i].OnObjectAdd.AddListener(StoreEvent);
			slots[i].OnObjectRemove.AddListener(RemoveEvent);
		}
	}

	private void StoreEvent(DynamicObject dobj)
	{
		if(OnObjectStore != null)
			OnObjectStore.Invoke(dobj);
	}

	private void RemoveEvent(DynamicObject dobj)
	{
		if(OnObjectRemove != null)
			OnObjectRemove.Invoke(dobj);
	}

	public void Store(DynamicObject[] dobj)
	{
		foreach(DynamicObject d in dobj)
		{
			Store(d);
		}
	}
	//Shed items are stored here
	public void Store(DynamicObject dobj)
	{
		// Every slot whose type matches gets the object. Add ignores it once the slot's amount
		// reaches max, but the scene object is destroyed either way.
		foreach(ShedSlot ss in slots)
		{
			if(ss.IsType(dobj.type))
			{
				ss.Add(dobj);
				Destroy(dobj.gameObject);
			}
		}
	}

	public ShedSlot GetItemSlot(DynamicObject.DynamicObjectType type)
	{
		foreach(ShedSlot ss in slots)
		{
			if(ss.IsType(type))
				return ss;
		}
		return null;
	}

	public int GetItemAmount(DynamicObject.DynamicObjectType type)
	{
		// A type with no slot reports 0 instead of failing.
		ShedSlot ss = GetItemSlot(type);
		if(ss == null)
			return 0;

		return ss.Amount;

	}

	/// <summary>
	/// The first matching slot wins, as in GetItemSlot; the result is null when no slot has the
	/// type. MillPanel uses this to spawn flour.
	/// </summary>
	public DynamicObject GetItemPrefab(DynamicObject.DynamicObjectType type)
	{
		foreach(ShedSlot ss in slots)
		{
			if(ss.IsType(type))
				return ss.objectPrefab;
		}
		return null;
	}

	public Sprite GetItemIcon(DynamicObject.DynamicObjectType type)
	{
		foreach(ShedSlot ss in slots)
		{
			if(ss.IsType(type))
				return ss.objectPrefab.itemSprite;
		}
		return null;
	}
	/// <summary>
	/// Stores all items from the vehicle's ObjectCarrier.
	/// </summary>
	public void StoreAll()
	{
		if(VR_GameSystem.Inst.Player.attachmentSlot.Attached == null) return;

		var vehicle = VR_GameSystem.Inst.Player.attachmentSlot.Attached.vehicle;

		ObjectCarrier carrier = vehicle.objectCarrier;

		if(carrier == null) return;

		// UnloadAll empties the carrier first; unloaded items without a DynamicObject component
		// are skipped and so are not stored.
		var ofps = carrier.UnloadAll();

		DynamicObject dobj;
		foreach(ObjectForPickup ofp in ofps)
		{
			dobj = ofp.GetComponent<DynamicObject>();
			if(dobj != null)
				Store(dobj);
		}
	}


	/// <summary>
	/// Adds the every item - just for debug purposes.
	/// </summary>
	public void AddEveryItem()
	{
		foreach(ShedSlot ss in slots)
		{
			// DebugAdd raises the count directly, ignoring max and raising no events.
			ss.DebugAdd();
		}
	}
}
