/*
 * Holds picked-up objects in a fixed array of slots filled from index 0 upward, with the used
 * slots kept as a contiguous prefix whose length is currentSlot. Load reparents an object under
 * targetParent and animates it into the next slot, while QuickLoad places it at once. The Unload
 * and Use methods take objects back out and restore their previous parent. Load and unload events
 * are relayed to the global object events while enabled, and onFullEvent fires when the last slot
 * is taken.
 */
using VR.Events;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ObjectCarrier : MonoBehaviour {

	public Transform targetParent;

	public VR_SoundSet pickUpSound;

	public float animationHeight = 5f;
	public float animationTime = 2f;

	public ObjectSlot[] slots;

	/// <summary>
	/// Number of used slots and index of the next free one.
	/// </summary>
	private int currentSlot;

	[HideInInspector]
	public ObjectEvent onLoadEvent;
	[HideInInspector]
	public ObjectEvent onUnloadEvent;
	[HideInInspector]
	public UnityEvent onFullEvent;
	[HideInInspector]
	public UnityEvent onEmptyEvent;

	public  DynamicObject.DynamicObjectType[] acceptedTypes;

	private VR_GameSystem gs;

	public int FreeSlots {
		get {
			return slots.Length - currentSlot;
		}
	}

	public int UsedSlots {
		get {
			return currentSlot;
		}
	}

	public int TotalSlots {
		get {
			return slots.Length;
		}
	}

	public void Start()
	{
		currentSlot = 0;
		if (targetParent == null) {
			targetParent = transform;
		}
	}

	public void OnEnable()
	{
		if(gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		onLoadEvent.AddListener(gs.Events.OnObjectLoad.Invoke);
		onUnloadEvent.AddListener(gs.Events.OnObjectUnload.Invoke);
	}

	public void OnDisable()
	{
		if(gs != null)
		{
			onLoadEvent.RemoveListener(gs.Events.OnObjectLoad.Invoke);
			onUnloadEvent.RemoveListener(gs.Events.OnObjectUnload.Invoke);
		}
	}

	public void Load(ObjectForPickup obj)
	{		
		if (currentSlot < slots.Length) {
			obj.SetLoaded();

			ObjectSlot slot = slots [currentSlot];

			slot.obj = obj;
			slot.lastParent = obj.transform.parent;
			obj.transform.parent = targetParent;
			// The object is stored in the slot and counted before the animation runs, so it can be
			// unloaded while still in flight.
			StartCoroutine(AnimateLoadingIE(slot));

			currentSlot++;

			onLoadEvent.SafeInvoke(new ObjectEventInfo(slot, this, obj));

			if (currentSlot == slots.Length) {
				onFullEvent.SafeInvoke();
			}
		}
	}

	public void QuickLoad(ObjectForPickup obj)
	{
		if (currentSlot < slots.Length) {

			ObjectSlot slot = null;

			for (int i = 0; i < slots.Length; i ++) {

				// Takes the first empty slot, which is index currentSlot while the used slots stay
				// contiguous.
				if (slots [i].obj == null) {
					slot = slots [i];
					break;
				}
			}

			obj.SetLoaded();

			slot.obj = obj;
			slot.lastParent = obj.transform.parent;
			obj.transform.parent = targetParent;

			currentSlot++;

			obj.gameObject.transform.localPosition = slot.positionOffset;
			obj.gameObject.transform.localRotation = Quaternion.identity;
			VR_GameSystem.Inst.Audio.Play(pickUpSound, gameObject);

			onLoadEvent.SafeInvoke (new ObjectEventInfo (slot, this, obj));

			if (currentSlot == slots.Length) {
				onFullEvent.SafeInvoke();
			}
		}
	}

	private System.Collections.IEnumerator AnimateLoadingIE(ObjectSlot slot)
	{
		ObjectForPickup obj = slot.obj;
		GameObject go = slot.obj.gameObject;
		Vector3 startPos = go.transform.localPosition;
		Quaternion startRot = go.transform.localRotation;

		float currentTime = 0;
		float ratio = 0;

		while(currentTime < animationTime)
		{
			// Stops moving the object once it has been unloaded from or replaced in this slot.
			if(slot.obj != obj)
				yield break;

			ratio = currentTime / animationTime;

			Vector3 currentPos = Vector3.Lerp(startPos, slot.positionOffset, ratio);
			// Adds a parabolic lift of 4r(1-r) times animationHeight: zero at the start and end,
			// peak at r = 0.5, so with the default 5 the object rises 5 units above the straight
			// path halfway through.
			currentPos.y += animationHeight * (-ratio*ratio * 4 + ratio * 4);
			go.transform.localPosition = currentPos;
			go.transform.localRotation = Quaternion.Lerp(startRot, Quaternion.identity, ratio);

			currentTime += Time.deltaTime;

			// Advances by scaled frame time, so the flight lasts about animationTime seconds of
			// game time.
			yield return new WaitForEndOfFrame();
		}

		go.transform.localPosition = slot.positionOffset;
		go.transform.localRotation = Quaternion.identity;

		VR_GameSystem.Inst.Audio.Play(pickUpSound, gameObject);
	}

	public ObjectForPickup[] UnloadAll(DynamicObject.DynamicObjectType type)
	{
		List<ObjectForPickup> resList = new List<ObjectForPickup>();

		ObjectForPickup obj = Unload(type);

		while(obj != null)
		{
			resList.Add(obj);

			obj = Unload(type);
		}

		// Returns null rather than an empty array when nothing of this type was loaded.
		if(resList.Count == 0)
			return null;

		return resList.ToArray();
	}

	public ObjectForPickup[] UnloadAll()
	{
		ObjectForPickup[] res = new ObjectForPickup[currentSlot];

		while(currentSlot > 0)
		{
			// Unload() takes the last used slot and decrements currentSlot, so with 3 loaded
			// objects it fills res[2], res[1] and res[0] in that order.
			res[currentSlot-1] = Unload();
		}

		return res;
	}

	public bool Contains(DynamicObject.DynamicObjectType type)
	{
		
		for(int i=0; i<currentSlot; i++)
		{	
			if(slots[i].obj.owner.type == type)
			{
				return true;
			}
				
		}

		return false;
	}

	public int ItemAmount(DynamicObject.DynamicObjectType type)
	{
		
		int res = 0;

		for(int i=0; i<currentSlot; i++)
		{	
			if(slots[i].obj.owner.type == type)
			{
				res++;
			}
				
		}

		return res;
	}

	public bool Use(int slotID)
	{
		ObjectForPickup obj = Unload(slotID);

		if(obj != null)
		{
			// Unloaded first so the carrier no longer refers to the object that Use destroys.
			obj.Use();

			return true;
		}

		return false;
	}

	public bool Use(DynamicObject.DynamicObjectType type)
	{
		ObjectForPickup obj = Unload(type);

		if(obj != null)
		{
			obj.Use();

			return true;
		}
		
		return false;
	}

	private ObjectForPickup Unload(int slotID)
	{
		ObjectSlot objSlot = slots [slotID];
		objSlot.obj.SetUnloaded ();
		objSlot.obj.transform.parent = objSlot.lastParent;

		ObjectForPickup res = objSlot.obj;

		objSlot.obj = null;

		if(slotID == currentSlot - 1)
		{
			currentSlot -= 1;
		} else {

			// Fills the hole with the last loaded object: with slots 0 to 2 used, unloading slot 0
			// moves slot 2's object into slot 0 and leaves slot 2 empty.
			slots[slotID].obj = slots[currentSlot-1].obj;
			
			slots[slotID].obj.transform.localPosition = slots[slotID].positionOffset;
			
			slots[slotID].lastParent = slots[currentSlot-1].lastParent;
			
			slots[currentSlot-1].obj = null;
			slots[currentSlot-1].lastParent = null;
			
			currentSlot -= 1;
		}


		onUnloadEvent.SafeInvoke(new ObjectEventInfo(objSlot, this, res));

		return res;
	}

	public ObjectForPickup Unload(DynamicObject.DynamicObjectType type)
	{

		// Returns the first loaded object of this type in slot order, or null if there is none.
		for(int i=0; i<slots.Length; i++)
		{
			if(slots[i].obj != null)
			{
				if(slots[i].obj.owner.type == type)
				{
					return Unload(i);
				}
			}
		}

		return null;
	}

	public ObjectForPickup Unload()
	{
		
		ObjectForPickup res = null;

		if(currentSlot > 0)
		{
			return Unload(currentSlot-1);
		}

		return res;
	}

}
