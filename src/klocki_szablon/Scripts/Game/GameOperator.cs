using UnityEngine;

/// <summary>
/// Class with static methods used for interactions between different player-based scripts which execute some game-managing operation
/// (like looting, load/store)
/// </summary>
public class GameOperator : MonoBehaviour
{
	/// <summary>
	/// Resolves the carrier of the vehicle the player is attached to. Returns null when nothing is
	/// attached or the attachment has no vehicle.
	/// </summary>
	private static ObjectCarrier GetPlayerItemTarget(DynamicObject item)
	{
		var attachment = VR_GameSystem.Inst.Player.attachmentSlot.Attached;

		if(attachment == null)
			return null;

		var vehicle = attachment.vehicle;

		if(vehicle == null)
			return null;

		return vehicle.objectCarrier;
	}

	/// <summary>
	/// Determines whether player can load an item into a object carrier.
	/// </summary>
	/// <returns><c>true</c> if player can load item into a object carrier; otherwise, <c>false</c>.</returns>
	/// <param name="item">Item.</param>
	public static bool CanPlayerLoadItem(DynamicObject item)
	{
		var carrier = GetPlayerItemTarget(item);

		if(carrier == null)
			return false;

		// A linear scan. An empty acceptedTypes array means the carrier accepts no item at all.
		for(int i = 0; i < carrier.acceptedTypes.Length; i++)
		{
			if(item.type == carrier.acceptedTypes[i])
				return true;
		}
		return false;
	}

	/// <summary>
	/// Loads the player with the specified item and carrier.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="carrier">Carrier.</param>
	public static void PlayerLoadItem(DynamicObject item, ObjectCarrier carrier)
	{
	
	}

	/// <summary>
	/// Instantiates the item prefab and safely loads the item
	/// </summary>
	/// <param name="itemPrefab">Item prefab which will be instantiated</param>
	public static bool SafePlayerLoadItem(DynamicObject itemPrefab)
	{
		var carrier = GetPlayerItemTarget(itemPrefab);
		if(carrier == null)
			return false;

		// Checked before spawning, so a full carrier never causes an instance to be created.
		if(carrier.FreeSlots == 0)
			return false;

		// A new instance is loaded; the prefab passed in is never placed in the carrier.
		var item = SpawnItemOnWorld(itemPrefab);

		carrier.QuickLoad(item.ofp);

		return true;
	}

	
	/// <summary>
	/// A method which has to be used for instantitaing items
	/// </summary>
	/// <returns>The item on world.</returns>
	/// <param name="prefab">Prefab.</param>
	public static DynamicObject SpawnItemOnWorld(DynamicObject prefab)
	{
		// Without a transform, the clone keeps the prefab's own position and rotation.
		return Instantiate(prefab);
	}


	/// <summary>
	/// A method which has to be used for instantitaing items.
	/// It uses the transform to define the objects position and rotation.
	/// </summary>
	/// <returns>The item on world.</returns>
	/// <param name="prefab">Prefab.</param>
	public static DynamicObject SpawnItemOnWorld(DynamicObject prefab, Transform target)
	{
		// target must not be null. Its pose is read once, and the item is not parented to it.
		return Instantiate(prefab, target.position, target.rotation);
	}

	public static DynamicObject SpawnItemOnPlayer(DynamicObject prefab)
	{
		return null;
	}


	/// <summary>
	/// Gets the object carrier.
	/// </summary>
	/// <returns>The object carrier.</returns>
	public static ObjectCarrier GetObjectCarrier()
	{
		var attachment = VR_GameSystem.Inst.Player.attachmentSlot.Attached;

		if(attachment == null || attachment.vehicle == null)
			return null;

		return attachment.vehicle.objectCarrier;
	}

	/// <summary>
	/// Gets the attached vehicle.
	/// </summary>
	/// <returns>The attached vehicle or <c>null</c> if player is attached to something else</returns>
	public static Vehicle GetAttachedVehicle()
	{
		// Unlike GetObjectCarrier and GetGoodsUser, this lookup also tolerates a null
		// attachmentSlot.
		var slot = VR_GameSystem.Inst.Player.attachmentSlot;

		if(slot == null)
			return null;

		var attachment = slot.Attached;

		if(attachment == null)
			return null;

		return attachment.vehicle;
	}


	/// <summary>
	/// Gets the goods user.
	/// </summary>
	/// <returns>The goods user.</returns>
	public static VehicleGoodsUser GetGoodsUser()
	{
		// Returns null when the player is not attached, or is attached to something without a
		// vehicle.
		var attachment = VR_GameSystem.Inst.Player.attachmentSlot.Attached;

		if(attachment == null || attachment.vehicle == null)
			return null;

		return attachment.vehicle.goodsUser;
	}
}
