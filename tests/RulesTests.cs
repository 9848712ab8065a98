using System.IO;
using UnityEngine;
using VR.Serialization;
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
		carrier.Load(Item(DynamicObject.DynamicObjectType.DOT_FLOUR));

		Assert.Equal(1, full);
		Assert.Equal(0, carrier.FreeSlots);
		Assert.True(seeds.loaded);
		Assert.False(carrier.Contains(DynamicObject.DynamicObjectType.DOT_FLOUR));
		Assert.Equal(2, carrier.ItemAmount(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));

		// Taking the first seeds out moves the last object into the freed slot.
		Assert.Same(seeds, carrier.Unload(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));
		Assert.False(seeds.loaded);
		Assert.Same(seeds2, carrier.slots[0].obj);
		Assert.Equal(new Vector3(0, 0, 0), seeds2.transform.localPosition);
		Assert.Null(carrier.slots[2].obj);
		Assert.Equal(2, carrier.UsedSlots);

		Assert.Null(carrier.UnloadAll(DynamicObject.DynamicObjectType.DOT_FLOUR));
		Assert.Equal(new[] { seeds2 }, carrier.UnloadAll(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));
		Assert.True(carrier.Contains(DynamicObject.DynamicObjectType.DOT_APPLE_CRATE));
		Assert.Equal(1, carrier.UsedSlots);
	}

	[Fact]
	public void ShedSlotStopsAtItsMax()
	{
		var slot = new ShedSlot { max = 2 };
		int added = 0, changes = 0;
		slot.OnObjectAdd = new VR.Events.DynamicObjectEvent();
		slot.OnObjectAdd.AddListener(d => added++);
		slot.OnAmountChange = new UnityEngine.Events.UnityEvent();
		slot.OnAmountChange.AddListener(() => changes++);
		DynamicObject flour = Item(DynamicObject.DynamicObjectType.DOT_FLOUR).owner;

		slot.Add(flour);
		slot.Add(flour);
		slot.Add(flour);

		Assert.Equal(2, slot.Amount);
		Assert.Equal(2, added);
		Assert.Equal(2, changes);
	}

	[Fact]
	public void ArrayHelpersGrowShrinkAndRemove()
	{
		string[] a = new[] { "a", "b" };
		Assert.Equal(new[] { "a", "b", "c" }, a.PushSlot("c"));
		Assert.Equal(new[] { "a", "b", null, null }, a.PushSlots(2));
		Assert.Equal(new[] { "a" }, a.PopSlot());
		Assert.Empty(a.PopSlots(5));
		Assert.Empty(new string[0].PopSlot());
		Assert.Equal(new[] { "a", "c" }, new[] { null, "a", null, "c" }.TrimNulls());
		Assert.Equal(new[] { "b" }, new[] { "a", "b" }.Remove("a"));
		Assert.Equal(new[] { "a", "b" }, new[] { "a", "b" }.Remove("x"));
	}

	public class Saved
	{
		public string name;
		public int[] values;
	}

	[Fact]
	public void SerializationSystemRoundTripsThroughPlayerPrefs()
	{
		SerializationSystem.Serialize(new Saved { name = "tractor", values = new[] { 1, 2 } }, "saved");

		Saved back = SerializationSystem.Deserialize<Saved>("saved");
		Assert.Equal("tractor", back.name);
		Assert.Equal(new[] { 1, 2 }, back.values);
		Assert.Contains("<name>tractor</name>", PlayerPrefs.GetString("saved"));

		SerializationSystem.Remove("saved");
		Assert.False(PlayerPrefs.HasKey("saved"));
	}

	[Fact]
	public void MissionTakesItsObjectiveTextsFromTheLanguageFile()
	{
		var languagesObject = new GameObject("Languages");
		languagesObject.SetActive(false);
		var csv = languagesObject.AddComponent<CSVReader>();
		csv.csvFile = new TextAsset("English\nTitle\nDescription\n\"Plow, then sow\"\nHarvest\n");
		languagesObject.AddComponent<Language>().wierszeTytulowMisji = new[] { 1 };
		languagesObject.SetActive(true);
		var mission = new GameObject("Mission").AddComponent<Mission>();
		mission.numerMisji = 1;
		mission.objectives = new[] { new MissionObjective(), new MissionObjective() };

		StandInHost.Advance(2.1f);

		Assert.Equal("Plow, then sow", mission.objectives[0].description);
		Assert.Equal("Harvest", mission.objectives[1].description);
	}
}
