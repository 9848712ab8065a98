/*
 * Checks the farm field's values and the vehicles that change them: the status panel, plowing,
 * harvesting and spreading goods. Tests bring a vehicle or sprayer into the field with the host's
 * enter command, let simulated time pass with wait, and then read FarmField's PlowQuality, Crops,
 * Water, Fertilization and Bugs. Float asserts with a precision round both sides to that many
 * decimals before comparing. The Set helper switches VehicleGoodsUser's userType and runType.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 17 (farm fields) and 18 (goods).
public class FieldTests : HostTest
{
	const string Gui = "Canvas/GameGUI/";
	const string Lever = Gui + "GoodsUserPanel/Content/Lever/Slider";
	const string Field = "Farm01/Level/Field";

	FarmField TheField { get { return Find<FarmField>(Field); } }

	[Fact]
	public void FieldShowsItsStatusAndIsPlowedAndHarvested()
	{
		StartDriving();
		// The status panel opens once the tractor is in the field, and before plowing its Plow
		// value starts with 0.
		Run("enter " + Field + " " + Tractor, "wait 0.1");
		Assert.True(Active(Gui + "FarmFieldStatus/Panel"));
		string before = TextAt(Gui + "FarmFieldStatus/Panel/Plow/Value");
		Assert.StartsWith("0", before);

		Hitch("GroundMixer");
		// Two seconds of plowing give about 0.1 per second, and at precision 2 the value must
		// round to 0.20.
		Run("enter " + Field + " Farm01/Level/GroundMixer", "click " + Gui + "VehiclePanel/PlowPanel/Activate", "wait 2");
		Assert.Equal(0.2f, TheField.PlowQuality, 2);
		Assert.NotEqual(before, TextAt(Gui + "FarmFieldStatus/Panel/Plow/Value"));

		DynamicObject harvest = null;
		int harvested = 0;
		VR_GameSystem.Inst.Events.OnObjectHaversted.AddListener(d => { harvest = d; harvested++; });
		TheField.GrowCrop(1);
		Run("click " + Gui + "VehiclePanel/PlowPanel/Deactivate", "click " + Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Detach");
		Hitch("WeedTrimmer");
		// 5.1 s of trimming takes the crop from 1 to about half, since 0.49 rounds to 0.5 at
		// precision 1, and raises two harvest events, each of wheat hay.
		Run("enter " + Field + " Farm01/Level/WeedTrimmer", "click " + Gui + "VehiclePanel/TrimPanel/Activate", "wait 5.1");
		Assert.Equal(0.49f, TheField.Crops, 1);
		Assert.Equal(2, harvested);
		Assert.Equal(DynamicObject.DynamicObjectType.DOT_WHEAT_HAY, harvest.type);

		Run("leave " + Field + " " + Tractor);
		Assert.False(Active(Gui + "FarmFieldStatus/Panel"));
	}

	[Fact]
	public void CombineHarvestsOntoItsCarrier()
	{
		StartLevel();
		Run("click " + Gui + "VehicleSelection/Combine", "click " + Gui + "VehicleSelection/Start");
		Vehicle combine = VR_GameSystem.Inst.Player;
		TheField.GrowCrop(0.6f);

		// Ten seconds of combining clear a 0.6 crop and leave 2 wheat seeds on the combine's own
		// carrier.
		Run("enter " + Field + " Farm01/Level/Combine(Clone)", "click " + Gui + "VehiclePanel/CombinePanel/Activate", "wait 10");

		Assert.Equal(0f, TheField.Crops);
		Assert.Equal(2, combine.objectCarrier.ItemAmount(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));
	}

	[Fact]
	public void WorkersDoTheirVehiclesWorkOnlyInAFieldWhileWorking()
	{
		StartDriving();
		FarmFieldWorker mixer = Find<FarmFieldWorker>("Farm01/Level/GroundMixer");
		// Work(true) changes nothing until the worker's vehicle is inside a field, so plow stays 0
		// after a second.
		mixer.Work(true);
		Run("wait 1");
		Assert.Equal(0f, TheField.PlowQuality);

		Run("enter " + Field + " Farm01/Level/GroundMixer", "wait 1");
		Assert.True(TheField.PlowQuality > 0);
		Assert.Equal(0f, TheField.Crops);

		Run("leave " + Field + " Farm01/Level/GroundMixer");
		float plow = TheField.PlowQuality;
		Run("wait 1");
		Assert.Equal(plow, TheField.PlowQuality);

		// A trimmer harvests and never plows; nothing is harvested from an empty field.
		FarmFieldWorker trimmer = Find<FarmFieldWorker>("Farm01/Level/WeedTrimmer");
		trimmer.Work(true);
		Run("enter " + Field + " Farm01/Level/WeedTrimmer", "wait 1");
		Assert.Equal(plow, TheField.PlowQuality);
		Assert.Equal(0f, TheField.Crops);
		trimmer.Work(false);
	}

	[Fact]
	public void FieldValuesStayBetweenNothingAndFull()
	{
		StartLevel();
		int events = 0;
		VR_GameSystem.Inst.Events.OnFarmFieldWater.AddListener(f => events++);
		// Each value is held to 0..1: water 0.7 + 0.7 gives 1, yet both calls raise
		// OnFarmFieldWater, so events is 2; bugs -2 and a harvest of an empty field give 0;
		// Plow(3) gives 1.
		TheField.ApplyWater(0.7f);
		TheField.ApplyWater(0.7f);
		TheField.ApplyBug(-2);
		TheField.HarvestCrop(1);
		TheField.Plow(3);
		TheField.ApplyFertilizer(0.25f);

		Assert.Equal(1f, TheField.Water);
		Assert.Equal(2, events);
		Assert.Equal(0f, TheField.Bugs);
		Assert.Equal(0f, TheField.Crops);
		Assert.Equal(1f, TheField.PlowQuality);
		Assert.Equal(0.25f, TheField.Fertilization);
	}

	[Fact]
	public void FertiliserFromTheShedIsSpreadWithTheLever()
	{
		StartDriving();
		Run("wait 2.1");
		VR_GameSystem.Inst.GC.shed.GetItemSlot(DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK).Amount = 2;
		Hitch("FertilizerDispenser");
		Assert.True(Active(Gui + "VehiclePanel/FertilizerPanel"));
		Assert.True(Active(Gui + "GoodsUserPanel/Content"));

		// Hidden, the panel lets go of the dispenser; shown again, it takes it up with its new fill.
		GameObject goods = FarmGame.Host.Host.FindObject(Gui + "GoodsUserPanel");
		goods.SetActive(false);
		Run("enter Farm01/Level/Shed " + Tractor, "click " + Gui + "ShedButton", "click " + Gui + "ShedPanel/Slot1/Withdraw");
		VehicleGoodsUser user = Find<VehicleGoodsUser>("Farm01/Level/FertilizerDispenser/Sprayer");
		// The withdrawn sack reaches the dispenser's Sprayer even while its panel is hidden,
		// giving Amount 1.
		Assert.Equal(1f, user.Amount);
		goods.SetActive(true);
		Assert.True(Active(Gui + "GoodsUserPanel/Content"));
		// Shown again, the fill slider reads 0.5 for that one sack, and the shed keeps 2 - 1 = 1.
		Assert.Equal(0.5f, Find<UnityEngine.UI.Slider>(Gui + "GoodsUserPanel/Content/Fill").value);
		Assert.Equal("FertilizerSack", Find<UnityEngine.UI.Image>(Gui + "GoodsUserPanel/Content/Goods").sprite.name);
		Assert.Equal(1, VR_GameSystem.Inst.GC.shed.GetItemAmount(DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK));

		Run("enter " + Field + " Farm01/Level/FertilizerDispenser/Sprayer", "set " + Lever + " 1");
		Assert.Equal(Color.green, Find<UnityEngine.UI.Image>(Gui + "GoodsUserPanel/Content/Lever/Light").color);
		// Two seconds at full lever add about 0.4 fertilization; lever 0 stops it, and the user
		// has spent just that: 1 - 0.4 = 0.6.
		Run("wait 2");
		Assert.Equal(0.4f, TheField.Fertilization, 1);
		Run("set " + Lever + " 0", "wait 1");
		Assert.Equal(0.4f, TheField.Fertilization, 1);
		Assert.Equal(0.6f, user.Amount, 1);

		// The 0.6 left runs out within the 4 s, so the user ends empty and 0.4 + 0.6 brings the
		// field to 1.
		Run("set " + Lever + " 1", "wait 4");
		Assert.Equal(0f, user.Amount);
		Assert.Equal(1f, TheField.Fertilization, 1);
		Assert.Empty(Problems());
	}

	[Fact]
	public void WaterSeedsAndRepellentReachTheField()
	{
		StartDriving();
		Hitch("Sprinkler");
		// Slot8 is the shed's water slot; at full lever the sprinkler spreads about 0.2 water in a
		// second.
		Run("enter Farm01/Level/Shed " + Tractor, "click " + Gui + "ShedButton", "click " + Gui + "ShedPanel/Slot8/Withdraw");
		Run("enter " + Field + " Farm01/Level/Sprinkler/Sprayer", "set " + Lever + " 1", "wait 1");
		Assert.Equal(0.2f, TheField.Water, 1);

		VehicleGoodsUser seeds = Find<VehicleGoodsUser>("Farm01/Level/GrainDispenser/Sprayer");
		// The grain dispenser refuses water but takes wheat seeds, and when run with Run(true) it
		// adds about 0.2 crop in a second.
		Assert.False(seeds.Load(DynamicObject.DynamicObjectType.DOT_WATER));
		seeds.Load(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
		Run("enter " + Field + " Farm01/Level/GrainDispenser/Sprayer");
		seeds.Run(true);
		Run("wait 1");
		Assert.Equal(0.2f, TheField.Crops, 1);
	}

	[Fact]
	public void GoodsUserRulesLoadingRunningAndTargets()
	{
		StartLevel();
		VehicleGoodsUser user = Find<VehicleGoodsUser>("Farm01/Level/Sprinkler/Sprayer");
		user.Run(true);
		Run("wait 0.1");
		Assert.Equal(0f, user.Amount);

		Assert.True(user.Load(DynamicObject.DynamicObjectType.DOT_WATER));
		Assert.True(user.Load(DynamicObject.DynamicObjectType.DOT_WATER));
		Assert.True(user.Load(DynamicObject.DynamicObjectType.DOT_WATER));
		Assert.Equal(2f, user.Amount);

		// A target that does not take the loaded goods is not entered.
		Run("enter Farm01/Level/BoxTrailer/Hook Farm01/Level/Sprinkler/Sprayer", "enter " + Field + " Farm01/Level/Sprinkler/Sprayer");
		VehicleGoodsTarget target = Find<VehicleGoodsTarget>(Field);
		// Applied by hand, an instant user adds 0.2 water at once, and a timed one only 0.004 on
		// one call.
		Set(user, "userType", VehicleGoodsUser.VehicleGoodsUserType.VGUT_INSTANT);
		target.ApplyGoods(user);
		Assert.Equal(0.2f, TheField.Water, 3);
		Set(user, "userType", VehicleGoodsUser.VehicleGoodsUserType.VGUT_TIMED);
		target.ApplyGoods(user);
		Assert.Equal(0.204f, TheField.Water, 3);

		// Trigger-run users spread only while their trigger is on.
		Set(user, "runType", VehicleGoodsUser.VehicleGoodsUserRunType.VGURT_TRIGGER);
		user.OnEnable();
		user.Run(true);
		Run("wait 1");
		Assert.Equal(2f, user.Amount);
		user.Trigger = true;
		Run("wait 1");
		// With the trigger on, one second spends 0.2: 2 - 0.2 = 1.8.
		Assert.Equal(1.8f, user.Amount, 2);
		user.Run(false);
		// Run(false) also turns the trigger off.
		Assert.False(user.Trigger);
	}

	/// <summary>
	/// Writes a field of target by its name through the host's Build.Set.
	/// </summary>
	static void Set(object target, string field, object value) { FarmGame.Host.Build.Set(target, field, value); }
}
