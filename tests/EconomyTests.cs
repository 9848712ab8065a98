/*
 * Runs the farm's trading places through the host's scripted commands and checks cash, cargo and
 * panels after each step. Every test starts with StartDriving, and most then hitch the BoxTrailer,
 * whose carrier is the cargo the shop, shed and mill work on. Events are caught with listeners,
 * sounds by "[sound]" lines in the inherited log, and panels are checked through TextAt and
 * Active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 10 (shop), 11 (shed), 12 (mill), 13 (petrol station) and 14 (loose objects).
public class EconomyTests : HostTest
{
	const string Gui = "Canvas/GameGUI/";
	const string Shop = Gui + "ShopPanel/";
	const string Shed = Gui + "ShedPanel/";

	ObjectCarrier Cargo { get { return Find<ObjectCarrier>("Farm01/Level/BoxTrailer"); } }
	PlayerStats Stats { get { return VR_GameSystem.Inst.stats; } }

	void HitchTrailer(int cash)
	{
		StartDriving();
		Stats.Cash = cash;
		Hitch("BoxTrailer");
	}

	void Load(params DynamicObject.DynamicObjectType[] types)
	{
		foreach (var type in types) Load(Cargo, type, 1);
	}

	[Fact]
	public void ShopBuysOntoTheTrailerAndSellsFromIt()
	{
		HitchTrailer(250);
		DynamicObject bought = null, sold = null;
		VR_GameSystem.Inst.Events.OnObjectPurchase.AddListener(d => bought = d);
		VR_GameSystem.Inst.Events.OnObjectSell.AddListener(d => sold = d);
		Assert.False(Active(Gui + "ShopButton"));

		Run("enter Farm01/Level/Shop " + Tractor, "click " + Gui + "ShopButton");
		Assert.Equal("Cargo: 0/8", TextAt(Shop + "Cargo"));
		Assert.False(Active(Shop + "AppleCrate/Sell"));
		Assert.False(Active(Shop + "Cow/Buy"));

		Run("click " + Shop + "Flour/Buy", "click " + Shop + "Flour/Buy");
		// Two flour at 90 each: 250 - 2 * 90 = 70.
		Assert.Equal(70, Stats.Cash);
		Assert.Equal(2, Cargo.ItemAmount(DynamicObject.DynamicObjectType.DOT_FLOUR));
		Assert.Equal(DynamicObject.DynamicObjectType.DOT_FLOUR, bought.type);
		Assert.Equal("Cargo: 2/8", TextAt(Shop + "Cargo"));
		// With 70 left, another flour at 90 is out of reach, so its Buy hides while
		// FertilizerSack/Buy stays.
		Assert.False(Active(Shop + "Flour/Buy"));
		Assert.True(Active(Shop + "Flour/Sell"));
		Assert.True(Active(Shop + "FertilizerSack/Buy"));

		Run("click " + Shop + "Flour/Sell");
		// A sale pays 70, less than the 90 paid: 70 + 70 = 140, and the GUI cash text follows.
		Assert.Equal(140, Stats.Cash);
		Assert.Equal("140", TextAt(Gui + "Cash"));
		Assert.Equal(DynamicObject.DynamicObjectType.DOT_FLOUR, sold.type);
		Assert.Equal("Cargo: 1/8", TextAt(Shop + "Cargo"));

		Run("leave Farm01/Level/Shop " + Tractor);
		Assert.False(Active(Gui + "ShopButton"));
	}

	[Fact]
	public void ShopHidesItsButtonsWithoutTrailerOrWithAFullOne()
	{
		StartDriving();
		Stats.Cash = 5000;
		Run("enter Farm01/Level/Shop " + Tractor, "click " + Gui + "ShopButton");
		// Without a hitched trailer the shop shows this line and hides Buy even with 5000 cash.
		Assert.Equal("No trailer attached", TextAt(Shop + "Cargo"));
		Assert.False(Active(Shop + "Flour/Buy"));

		Run("click " + Shop + "Close", "enter " + Tractor + "/Hook Farm01/Level/BoxTrailer/Hook",
			"click " + Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Attach");
		// Eight flour fill the 8-slot trailer, so Buy hides and Sell stays, and AppleCrate/Sell
		// hides because no crate is aboard.
		Load(Enumerable.Repeat(DynamicObject.DynamicObjectType.DOT_FLOUR, 8).ToArray());
		Run("click " + Gui + "ShopButton");
		Assert.False(Active(Shop + "Flour/Buy"));
		Assert.True(Active(Shop + "Flour/Sell"));
		Assert.False(Active(Shop + "AppleCrate/Sell"));
	}

	[Fact]
	public void ShedStoresTheCargoAndGivesItBack()
	{
		HitchTrailer(0);
		int stored = 0;
		Run("wait 2.1");
		VR_GameSystem.Inst.GC.shed.OnObjectStore.AddListener(d => stored++);
		Load(DynamicObject.DynamicObjectType.DOT_FLOUR, DynamicObject.DynamicObjectType.DOT_FLOUR, DynamicObject.DynamicObjectType.DOT_APPLE_CRATE);

		Run("enter Farm01/Level/Shed " + Tractor, "click " + Gui + "ShedButton");
		// The shed writes its count as "n / 8", with spaces, unlike the shop's "n/8".
		Assert.Equal("Cargo: 3 / 8", TextAt(Shed + "Contents"));
		Run("click " + Shed + "Store");
		// OnObjectStore fires once per item, so two flour and a crate make 3, and the trailer is
		// left empty.
		Assert.Equal(3, stored);
		Assert.Equal(0, Cargo.UsedSlots);
		// Flour lands in Slot5 with a cap of 5, the lone crate goes to Slot0, and Slot8 has no
		// limit.
		Assert.Equal("Flour", TextAt(Shed + "Slot5/Name"));
		Assert.Equal("2/5", TextAt(Shed + "Slot5/Amount"));
		Assert.Equal("1/5", TextAt(Shed + "Slot0/Amount"));
		Assert.Equal("∞", TextAt(Shed + "Slot8/Amount"));

		Run("click " + Shed + "Slot5/Withdraw");
		Assert.Equal("1/5", TextAt(Shed + "Slot5/Amount"));
		Assert.Equal(1, Cargo.ItemAmount(DynamicObject.DynamicObjectType.DOT_FLOUR));
		Assert.Empty(Problems());
	}

	[Fact]
	public void ShedSlotsKeepTheirLimits()
	{
		HitchTrailer(0);
		Run("wait 2.1");
		ShedStorage shed = VR_GameSystem.Inst.GC.shed;
		Load(Enumerable.Repeat(DynamicObject.DynamicObjectType.DOT_FLOUR, 7).ToArray());

		// Of the seven flour stored, the flour slot holds only 5.
		shed.StoreAll();
		Assert.Equal(5, shed.GetItemAmount(DynamicObject.DynamicObjectType.DOT_FLOUR));

		// Empty slots give nothing; the unlimited one never runs out, but water goes to no trailer.
		shed.GetItemSlot(DynamicObject.DynamicObjectType.DOT_MILK).Remove();
		shed.GetItemSlot(DynamicObject.DynamicObjectType.DOT_WATER).Remove();
		Run("wait 0.02");
		Assert.Equal(0, Cargo.UsedSlots);
		// Three withdrawals leave 5 - 3 = 2 in the shed and put 3 flour aboard at once, with no
		// wait.
		for (int i = 0; i < 3; i++) shed.GetItemSlot(DynamicObject.DynamicObjectType.DOT_FLOUR).Remove();
		Assert.Equal(2, shed.GetItemAmount(DynamicObject.DynamicObjectType.DOT_FLOUR));
		Assert.Equal(3, Cargo.UsedSlots);
	}

	[Fact]
	public void MillSwapsWheatSeedsForFlourForCash()
	{
		HitchTrailer(25);
		Load(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, DynamicObject.DynamicObjectType.DOT_APPLE_CRATE);

		Run("enter Farm01/Level/Mill " + Tractor, "click " + Gui + "MillButton");
		// Milling the two seeds costs 20$, leaving 25 - 20 = 5 cash, and each seed becomes one
		// flour.
		Assert.Equal("Cost: 20$", TextAt(Gui + "MillPanel/Cost"));
		Run("click " + Gui + "MillPanel/Mill");
		Assert.Equal(5, Stats.Cash);
		Assert.Equal(2, Cargo.ItemAmount(DynamicObject.DynamicObjectType.DOT_FLOUR));
		Assert.False(Cargo.Contains(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));
		Assert.Contains("[sound] Mill", log);

		Load(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
		log.Clear();
		Run("click " + Gui + "MillPanel/Mill");
		// With 5 cash the mill refuses: cash and the new seed stay, and the refusal sound is
		// logged.
		Assert.Equal(5, Stats.Cash);
		Assert.True(Cargo.Contains(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));
		Assert.Contains("[sound] NotEnoughCash", log);
	}

	[Fact]
	public void PetrolStationFillsTheTankForCash()
	{
		StartDriving();
		float fuel = -1;
		VR_GameSystem.Inst.Events.OnFuelChange.AddListener(f => fuel = f);
		Stats.Fuel = 89.5f;
		Stats.Cash = 10;

		Run("enter Farm01/Level/PetrolStation " + Tractor, "click " + Gui + "PetrolButton");
		// From 89.5 fuel the refill costs 18$, more than the 10 in hand, so the fuel stays at
		// 89.5.
		Assert.Equal("Cost: 18$", TextAt(Gui + "PetrolStationPanel/Cost"));
		Run("click " + Gui + "PetrolStationPanel/Refuel");
		Assert.Equal(89.5f, Stats.Fuel);
		Assert.Contains("[sound] NotEnoughCash", log);

		Stats.Cash = 30;
		Run("click " + Gui + "PetrolStationPanel/Refuel");
		// With 30 cash the tank fills to 99, the listener hears 99, 30 - 18 = 12 remains, and the
		// next fill costs 0$.
		Assert.Equal(99f, Stats.Fuel);
		Assert.Equal(99f, fuel);
		Assert.Equal(12, Stats.Cash);
		Assert.Equal("Cost: 0$", TextAt(Gui + "PetrolStationPanel/Cost"));
	}

	[Fact]
	public void LooseObjectLoadsOntoTheTrailer()
	{
		HitchTrailer(0);
		ObjectEventInfo loaded = null;
		VR_GameSystem.Inst.Events.OnObjectLoad.AddListener(i => loaded = i);
		Run("enter Farm01/Level/BoxTrailer/Loader Farm01/Level/AppleCrate");
		Assert.True(Active("Farm01/Level/AppleCrate/LoadUI(Clone)"));

		Run("click Farm01/Level/AppleCrate/LoadUI(Clone)/Load");
		Assert.Null(GameObject.Find("Farm01/Level/BoxTrailer/Cargo/AppleCrate/LoadUI(Clone)"));
		Assert.Equal("AppleCrate", loaded.ofp.name);
		Transform crate = Find<Transform>("Farm01/Level/BoxTrailer/Cargo/AppleCrate");
		// Half a second in, the crate is still above its slot; by 1.1 s in all it rests at slot
		// 0's offset.
		Run("wait 0.5");
		Assert.True(crate.localPosition.y > 1);
		Run("wait 0.6");
		Assert.Equal(Cargo.slots[0].positionOffset, crate.localPosition);

		// Six flour and the crate leave one of 8 slots free, so the sack is offered; one more
		// flour fills the trailer and the offer goes.
		Load(Enumerable.Repeat(DynamicObject.DynamicObjectType.DOT_FLOUR, 6).ToArray());
		Run("enter Farm01/Level/BoxTrailer/Loader Farm01/Level/FertilizerSack");
		Assert.True(Active("Farm01/Level/FertilizerSack/LoadUI(Clone)"));
		Load(DynamicObject.DynamicObjectType.DOT_FLOUR);
		Run("wait 0.02");
		Assert.Null(GameObject.Find("Farm01/Level/FertilizerSack/LoadUI(Clone)"));
	}
}
