/*
 * Tests ObjectCarrier and the array helpers on GameObjects built in code, without a scene. xUnit
 * runs the constructor before each test: it clears StandInHost and creates a VR_GameSystem whose
 * Events is a VR_EventSystem on the same object.
 */
using UnityEngine;
using Xunit;

// Rules of the game's own code that need no scene.
public class RulesTests
{
	public RulesTests()
	{
		StandInHost.Clear();
		var gameSystem = new GameObject("GameSystem");
		gameSystem.AddComponent<VR_GameSystem>().Events = gameSystem.AddComponent<VR_EventSystem>();
	}

	/// <summary>
	/// Builds a pickup item whose DynamicObject and ObjectForPickup reference each other through
	/// ofp and owner.
	/// </summary>
	static ObjectForPickup Item(DynamicObject.DynamicObjectType type)
	{
		var go = new GameObject(type.ToString());
		var dobj = go.AddComponent<DynamicObject>();
		var ofp = go.AddComponent<ObjectForPickup>();
		dobj.type = type;
		dobj.ofp = ofp;
		ofp.owner = dobj;
		return ofp;
	}

	/// <summary>
	/// Makes a carrier with the given number of empty slots; slot i is offset i along z, so an
	/// object's local position shows which slot holds it.
	/// </summary>
	static ObjectCarrier Carrier(int slots)
	{
		var carrier = new GameObject("Trailer").AddComponent<ObjectCarrier>();
		carrier.slots = new ObjectSlot[slots];
		for (int i = 0; i < slots; i++) carrier.slots[i] = new ObjectSlot { positionOffset = new Vector3(0, 0, i) };
		return carrier;
	}

	[Fact]
	public void ObjectCarrierLoadsUntilFullAndCompactsSlotsOnUnload()
	{
		ObjectCarrier carrier = Carrier(3);
		int full = 0;
		carrier.onFullEvent.AddListener(() => full++);
		ObjectForPickup seeds = Item(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
		ObjectForPickup apples = Item(DynamicObject.DynamicObjectType.DOT_APPLE_CRATE);
		ObjectForPickup seeds2 = Item(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
		carrier.Load(seeds);
		carrier.Load(apples);
		carrier.Load(seeds2);
		// Flour is a fourth item for three slots, so it is not loaded, and the full event fires
		// only once.
		carrier.Load(Item(DynamicObject.DynamicObjectType.DOT_FLOUR));

		Assert.Equal(1, full);
		Assert.Equal(0, carrier.FreeSlots);
		Assert.True(seeds.loaded);
		Assert.False(carrier.Contains(DynamicObject.DynamicObjectType.DOT_FLOUR));
		Assert.Equal(2, carrier.ItemAmount(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));

		// Taking the first seeds out moves the last object into the freed slot.
		Assert.Same(seeds, carrier.Unload(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));
		Assert.False(seeds.loaded);
		// seeds2 moved from slot 2 to slot 0 and now sits at slot 0's offset of (0, 0, 0).
		Assert.Same(seeds2, carrier.slots[0].obj);
		Assert.Equal(new Vector3(0, 0, 0), seeds2.transform.localPosition);
		Assert.Null(carrier.slots[2].obj);
		Assert.Equal(2, carrier.UsedSlots);

		// UnloadAll returns null, not an empty array, when nothing of the type is loaded.
		Assert.Null(carrier.UnloadAll(DynamicObject.DynamicObjectType.DOT_FLOUR));
		Assert.Equal(new[] { seeds2 }, carrier.UnloadAll(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));
		Assert.True(carrier.Contains(DynamicObject.DynamicObjectType.DOT_APPLE_CRATE));
		Assert.Equal(1, carrier.UsedSlots);
	}

	[Fact]
	public void ArrayHelpersGrowShrinkAndRemove()
	{
		string[] a = new[] { "a", "b" };
		// Each helper leaves a unchanged, which is why every line starts again from {a, b};
		// popping more slots than the length gives an empty array.
		Assert.Equal(new[] { "a", "b", "c" }, a.PushSlot("c"));
		Assert.Equal(new[] { "a", "b", null, null }, a.PushSlots(2));
		Assert.Equal(new[] { "a" }, a.PopSlot());
		Assert.Empty(a.PopSlots(5));
		Assert.Empty(new string[0].PopSlot());
		// TrimNulls keeps the order of the remaining items, and Remove of an item that is absent
		// returns the same contents.
		Assert.Equal(new[] { "a", "c" }, new[] { null, "a", null, "c" }.TrimNulls());
		Assert.Equal(new[] { "b" }, new[] { "a", "b" }.Remove("a"));
		Assert.Equal(new[] { "a", "b" }, new[] { "a", "b" }.Remove("x"));
	}
}
