using UnityEngine;
using VR.Events;
using UnityEngine.Events;
using System;

/// <summary>
/// A shed slot - in general contains one DynamicObject prefab which amount is either limited or not.
/// </summary>
[Serializable]
public class ShedSlot
{
	/// <summary>
	/// The name.
	/// </summary>
	public string name;

	/// <summary>
	/// The object prefab.
	/// </summary>
	public DynamicObject objectPrefab;

	/// <summary>
	/// The amount.
	/// </summary>
	[SerializeField]
	int amount;

	/// <summary>
	/// The max.
	/// </summary>
	public int max;

	/// <summary>
	/// The unit.
	/// </summary>
	public string unit;

	/// <summary>
	/// The on object add.
	/// </summary>
	[HideInInspector]
	public DynamicObjectEvent OnObjectAdd;

	/// <summary>
	/// The on object remove.
	/// </summary>
	[HideInInspector]
	public DynamicObjectEvent OnObjectRemove;

	/// <summary>
	/// The on amount change.
	/// </summary>
	[HideInInspector]
	public UnityEvent OnAmountChange;

	/// <summary>
	/// The is unlimited.
	/// </summary>
	public bool isUnlimited;

	/// <summary>
	/// Read by Initialize to localize name. It must hold both CSVReader and Language components.
	/// </summary>
	public GameObject languageSystem;

	/// <summary>
	/// The offset into the language grid: name is read at 55 + indexPrzedmiotu, so 3 reads entry
	/// 58.
	/// </summary>
	public int indexPrzedmiotu;

	/// <summary>
	/// Gets or sets the amount.
	/// </summary>
	/// <value>The amount.</value>
	public int Amount
	{
		get
		{
			return amount;
		}
		set
		{
			// OnAmountChange fires only on a real change. Writing the field directly bypasses it.
			if(amount != value)
			{
				amount = value;
				OnAmountChange.SafeInvoke();
			}
		}
	}

	/// <summary>
	/// Initializes the slot. Called by ShedStorage.
	/// </summary>
	public void Initialize()
	{
		// Overwrites the serialized name with the localized one.
		name = (languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 55+indexPrzedmiotu]);
		if(objectPrefab.ofp == null)
		{
			Debug.LogError("[ShedSlot] : objectPrefab has to have ObjectForPickup script attached and added to DynamicObject component!");
		}
	}

	/// <summary>
	/// Add the specified dynamc object. Used by ShedStorage.
	/// </summary>
	/// <param name="dobj">Dynamic object.</param>
	public void Add(DynamicObject dobj)
	{
		// At max this call does nothing. ShedStorage.Store destroys the object either way.
		if(amount < max)
		{
			Amount = amount + 1;
			if(OnObjectAdd != null)
				OnObjectAdd.Invoke(dobj);
		}
	}


	/// <summary>
	/// Adds the item to the inventry in Debug mode.
	/// </summary>
	public void DebugAdd()
	{
		// Writes the field directly, so neither max nor OnAmountChange applies.
		amount++;
	}

	/// <summary>
	/// Withdraw.
	/// </summary>
	void Withdraw()
	{
		
	}
	
	/// <summary>
	/// Tries to load the object to objectCarrier.
	/// </summary>
	/// <returns><c>true</c>, if load to object carrier was ed, <c>false</c> otherwise.</returns>
	bool LoadToObjectCarrier()
	{
		// Unlimited slots spawn a copy without touching amount and without raising OnObjectRemove.
		if(isUnlimited)
		{
			var carrier = GameOperator.GetObjectCarrier();
			if(carrier == null)
				return false;

			if(carrier.FreeSlots == 0)
				return false;


			// A full carrier or a rejected type returns false, which lets Remove fall back to the
			// goods user.
			if(!GameOperator.CanPlayerLoadItem(objectPrefab))
				return false;
			Debug.Log("czy mozna ladowac = " + GameOperator.CanPlayerLoadItem(objectPrefab));
			// The instance is created only after every check passes, so a failed load leaves
			// nothing in the world.
			var dobj = UnityEngine.Object.Instantiate(objectPrefab);
			carrier.QuickLoad(dobj.ofp);

			return true;
		}

		if(amount > 0)
		{
			var carrier = GameOperator.GetObjectCarrier();
			if(carrier == null)
				return false;
	
			if(carrier.FreeSlots == 0)
				return false;
			
			
			if(!GameOperator.CanPlayerLoadItem(objectPrefab))
				return false;
			Debug.Log("czy mozna ladowac = " + GameOperator.CanPlayerLoadItem(objectPrefab));
			var dobj = UnityEngine.Object.Instantiate(objectPrefab);
			carrier.QuickLoad(dobj.ofp);
			// amount drops only after the item is in the carrier.
			Amount = amount - 1;
			if(OnObjectRemove != null)
				OnObjectRemove.Invoke(dobj);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Tries to load the object into vehicleGoodsUser.
	/// </summary>
	/// <returns><c>true</c>, if to vehicle goods user was loaded, <c>false</c> otherwise.</returns>
	bool LoadToVehicleGoodsUser()
	{
		if(isUnlimited)
		{
			var goodsUser = GameOperator.GetGoodsUser();

			if(goodsUser == null)
				return false;

			if(!goodsUser.DoesSupport(objectPrefab.type))
				return false;

			// A goods user takes a type, not an instance, so nothing is spawned here.
			goodsUser.Load(objectPrefab.type);

			return true;
		}
		if(amount > 0)
		{
			var goodsUser = GameOperator.GetGoodsUser();
			
			if(goodsUser == null)
				return false;
			
			if(!goodsUser.DoesSupport(objectPrefab.type))
				return false;
			
			goodsUser.Load(objectPrefab.type);
			
			// Only OnAmountChange fires on this path; OnObjectRemove is not raised.
			Amount = amount - 1;

			return true;
		}
		return false;
	}

	/// <summary>
	/// Try to load dynamic object either to object carrier or goods usert.
	/// </summary>
	public void Remove()
	{
		// The carrier is tried first. The goods user is tried only when the carrier path returns
		// false.
		if(LoadToObjectCarrier())
			return;
		else
			LoadToVehicleGoodsUser();

	}

	/// <summary>
	/// Determines whether the slot is type of specified dynamicObjectType.
	/// </summary>
	/// <returns><c>true</c> if this instance is type the specified objectType; otherwise, <c>false</c>.</returns>
	/// <param name="objectType">Object type.</param>
	public bool IsType(DynamicObject.DynamicObjectType objectType)
	{
		// objectPrefab must be assigned, or this throws.
		return objectPrefab.type == objectType;
	}
}
