/*
 * Exercises the orchard and pasture through the shared test host: each test hitches a trailer,
 * loads goods into it, moves the player and then runs scripted commands such as enter, click and
 * wait before checking game objects, GUI text and the log. Hitch here always calls StartDriving
 * first, so every test begins with a player tractor. DriveTo moves the player by assigning its
 * position. Apply feeds goods straight into a target's goods case. The waits give the scene's
 * timed growth, milk production and object removal a chance to run between checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 15 (orchard) and 16 (cattle).
public class OrchardTests : HostTest
{
	const string Gui = "Canvas/GameGUI/";
	const string Orchard = "Farm01/Level/Orchard/";
	const string Pasture = "Farm01/Level/Pasture/";

	/// <summary>
	/// Hides the base Hitch with new, so calls in this class always start driving first; the second
	/// hitch in the cattle test calls base.Hitch directly and skips StartDriving.
	/// </summary>
	new ObjectCarrier Hitch(string trailer)
	{
		StartDriving();
		return base.Hitch(trailer);
	}

	/// <summary>
	/// Sets the player's transform position directly rather than steering there, then waits half a
	/// second of game time before the caller continues.
	/// </summary>
	void DriveTo(string path)
	{
		VR_GameSystem.Inst.Player.transform.position = Find<Transform>(path).position;
		Run("wait 0.5");
	}

	/// <summary>
	/// Invokes the ApplyGoods event of the case that GetVehicleGoodsCase returns for the type,
	/// passing the amount through unchanged.
	/// </summary>
	static void Apply(VehicleGoodsTarget target, DynamicObject.DynamicObjectType type, float amount)
	{
		target.GetVehicleGoodsCase(type).ApplyGoods.Invoke(amount);
	}

	[Fact]
	public void TreesArePlantedFromTheTrailerGrowAndGiveFruit()
	{
		ObjectCarrier trailer = Hitch("BoxTrailer");
		GameTree planted = null;
		// The listener captures the tree the orchard creates, because the plant click returns no
		// handle to it.
		VR_GameSystem.Inst.Events.OnGameTreePlant.AddListener(t => planted = t);
		Load(trailer, DynamicObject.DynamicObjectType.DOT_SEEDLING, 2);
		// Entering with the tractor opens the tree GUI, whose counter reads planted over total
		// spots (0/4 here), and shows a plant button on each free spot.
		Run("enter Farm01/Level/Orchard " + Tractor);
		Assert.True(Active(Gui + "TreeAreaGUI/Panel"));
		Assert.Equal("0/4", TextAt(Gui + "TreeAreaGUI/Panel/Trees"));
		Assert.True(Active(Orchard + "TreeSpot [3]/TreePlantUI(Clone)"));

		DriveTo(Orchard + "TreeSpot [0]");
		// The path is quoted because the spot names contain spaces.
		Run("click \"" + Orchard + "TreeSpot [0]/TreePlantUI(Clone)/Plant\"");
		Assert.NotNull(planted);
		// One of the two seedlings is used up, the counter becomes 1/4 and this spot's plant
		// button is gone.
		Assert.Equal(1, trailer.ItemAmount(DynamicObject.DynamicObjectType.DOT_SEEDLING));
		Assert.Equal("1/4", TextAt(Gui + "TreeAreaGUI/Panel/Trees"));
		Assert.Null(GameObject.Find(Orchard + "TreeSpot [0]/TreePlantUI(Clone)"));
		Assert.Contains("[sound] TreePlant", log);
		Assert.NotNull(GameObject.Find("Farm01/TreeStatusUI(Clone)"));

		// Two seconds without care leave the tree between 0.25 and 0.4 scale and without fruit.
		Run("wait 2");
		float scale = planted.transform.localScale.x;
		Assert.InRange(scale, 0.25f, 0.4f);
		Assert.Equal(0, planted.FruitAmount);

		VehicleGoodsTarget target = planted.GetComponent<VehicleGoodsTarget>();
		// Water, fertilizer and repellent are all given; three seconds later the tree is bigger,
		// has at least one fruit and has used part of its water.
		Apply(target, DynamicObject.DynamicObjectType.DOT_WATER, 8);
		Apply(target, DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK, 10);
		Apply(target, DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT, 10);
		Run("wait 3");
		Assert.True(planted.transform.localScale.x > scale);
		Assert.True(planted.FruitAmount >= 1);
		Assert.True(planted.WaterAmount < 1);
		Run("wait 0.5");
		Assert.Empty(Problems());
		Assert.True(Active("Farm01/TreeStatusUI(Clone)/Collect"));

		int fruit = planted.FruitAmount;
		// One collect takes a single fruit and puts one apple crate on the box trailer.
		Run("click Farm01/TreeStatusUI(Clone)/Collect");
		Assert.Equal(fruit - 1, planted.FruitAmount);
		Assert.Equal(1, trailer.ItemAmount(DynamicObject.DynamicObjectType.DOT_APPLE_CRATE));

		// Leaving hides the tree GUI and removes the tree status UI.
		Run("leave Farm01/Level/Orchard " + Tractor);
		Assert.False(Active(Gui + "TreeAreaGUI/Panel"));
		Assert.Null(GameObject.Find("Farm01/TreeStatusUI(Clone)"));
		Assert.Empty(Problems());
	}

	[Fact]
	public void TreeQualityFollowsItsCareAndItsSuppliesStayInRange()
	{
		ObjectCarrier trailer = Hitch("BoxTrailer");
		TreeArea area = Find<TreeArea>("Farm01/Level/Orchard");
		// A fresh orchard reports zero area water and zero area fruit.
		Assert.Equal(0f, area.areaWater);
		Assert.Equal(0f, area.areaFruits);
		Load(trailer, DynamicObject.DynamicObjectType.DOT_SEEDLING, 1);
		DriveTo(Orchard + "TreeSpot [1]");
		// Two plant buttons in one frame plant the one seedling once.
		Find<UnityEngine.UI.Button>(Orchard + "TreeSpot [1]/TreePlantUI(Clone)/Plant").onClick.Invoke();
		Find<UnityEngine.UI.Button>(Orchard + "TreeSpot [0]/TreePlantUI(Clone)/Plant").onClick.Invoke();
		// The second click found no seedling left, so spot 0 stays empty.
		Assert.Null(Find<TreeSpot>(Orchard + "TreeSpot [0]").Tree);
		// The wait lets a frame pass before spot 0's plant button is checked to be gone.
		Run("wait 0.02");
		GameTree tree = Find<TreeSpot>(Orchard + "TreeSpot [1]").Tree;
		Assert.Null(GameObject.Find(Orchard + "TreeSpot [0]/TreePlantUI(Clone)"));

		// Out-of-range amounts are clamped: water stops at 1 and bugs at 0.
		tree.ApplyWater(100);
		tree.ApplyBug(-5);
		Assert.Equal(1f, tree.WaterAmount);
		Assert.Equal(0f, tree.BugsAmount);
		Run("wait 1.02");
		// About one second with full water and no bugs, but no fertilizer, gives a quality of
		// 10/24, compared to three decimals.
		Assert.Equal(10f / 24f, tree.Quality, 3);
		// Planting on a spot that already holds a tree keeps the existing tree.
		area.PlantTree(Find<TreeSpot>(Orchard + "TreeSpot [1]"));
		Assert.Same(tree, Find<TreeSpot>(Orchard + "TreeSpot [1]").Tree);
		Assert.Equal(1f, area.areaWater, 1);

		// With the trailer detached, no seedling can be taken, so PlantTree leaves spot 2 empty.
		Run("click " + Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Detach");
		area.PlantTree(Find<TreeSpot>(Orchard + "TreeSpot [2]"));
		Assert.Null(Find<TreeSpot>(Orchard + "TreeSpot [2]").Tree);
	}

	[Fact]
	public void CowsArePlacedFedMilkedAndCollectedGrown()
	{
		ObjectCarrier trailer = Hitch("AnimalTrailer");
		GameCattle placed = null;
		// The listener is overwritten on each placement, so it holds the most recently placed cow.
		VR_GameSystem.Inst.Events.OnGameCattlePlace.AddListener(c => placed = c);
		Load(trailer, DynamicObject.DynamicObjectType.DOT_COW, 1);
		Load(trailer, DynamicObject.DynamicObjectType.DOT_ADULT_COW, 1);
		Run("enter Farm01/Level/Pasture " + Tractor);
		Assert.True(Active(Gui + "CattleAreaGUI/Panel"));

		DriveTo(Pasture + "CattleSpot [0]");
		Run("click \"" + Pasture + "CattleSpot [0]/CattlePlantUI(Clone)/Place\"");
		// The first Place takes the adult cow, which starts at MaxAge and leaves the trailer; the
		// second takes the young cow at age 0.
		Assert.Equal(placed.MaxAge, placed.Age);
		Assert.False(trailer.Contains(DynamicObject.DynamicObjectType.DOT_ADULT_COW));
		DriveTo(Pasture + "CattleSpot [1]");
		Run("click \"" + Pasture + "CattleSpot [1]/CattlePlantUI(Clone)/Place\"");
		Assert.Equal(0f, placed.Age);
		// The counter reads placed cattle over the pasture's three spots.
		Assert.Equal("2/3", TextAt(Gui + "CattleAreaGUI/Panel/Cattle"));

		GameCattle adult = Find<CattleSpot>(Pasture + "CattleSpot [0]").Cattle;
		VehicleGoodsTarget target = adult.GetComponent<VehicleGoodsTarget>();
		// Eight water fills the cow to 1, while four fodder brings food only to 0.5.
		Apply(target, DynamicObject.DynamicObjectType.DOT_WATER, 8);
		Apply(target, DynamicObject.DynamicObjectType.DOT_FODDER, 4);
		Assert.Equal(1f, adult.WaterAmount);
		Assert.Equal(0.5f, adult.FoodAmount);
		// Eleven seconds yield 2 milk and 1 fertilizer.
		Run("wait 11");
		Assert.Equal(2, adult.MilkAmount);
		Assert.Equal(1, adult.FertilizerAmount);
		Assert.StartsWith("66.7", TextAt(Gui + "CattleAreaGUI/Panel/Milk/Value"));

		// The status UIs are in spot order; collecting milk needs a trailer that takes milk.
		GameCattleStatusUI ui = Object.FindObjectsOfType<GameCattleStatusUI>().First(s => s.Cattle == adult);
		ui.CollectMilk();
		Assert.Equal(2, adult.MilkAmount);
		// Collecting loads the cow back as an adult; the cow and the spot's reference are gone a
		// frame later, and == null is used because Unity's overloaded equality reports destroyed
		// objects as null.
		ui.CollectCattle();
		Assert.True(trailer.Contains(DynamicObject.DynamicObjectType.DOT_ADULT_COW));
		Run("wait 0.02");
		Assert.True(adult == null);
		Assert.True(Find<CattleSpot>(Pasture + "CattleSpot [0]").Cattle == null);

		// Fodder from the shed, spread by the grain dispenser, feeds the young cow.
		GameCattle young = Find<CattleSpot>(Pasture + "CattleSpot [1]").Cattle;
		// One fodder is put in the shed slot so that the withdraw click has something to hand out.
		VR_GameSystem.Inst.GC.shed.GetItemSlot(DynamicObject.DynamicObjectType.DOT_FODDER).Amount = 1;
		Run("click " + Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Detach");
		base.Hitch("GrainDispenser");
		// The chain withdraws fodder into the dispenser, puts the young cow inside the sprayer's
		// area and sets the lever to full for one second.
		Run("enter Farm01/Level/Shed " + Tractor, "click " + Gui + "ShedButton", "click " + Gui + "ShedPanel/Slot9/Withdraw",
			"enter Cow(Clone) Farm01/Level/GrainDispenser/Sprayer", "set " + Gui + "GoodsUserPanel/Content/Lever/Slider 1", "wait 1");
		Assert.True(young.FoodAmount > 0);

		// Leaving hides the cattle panel and removes every cattle status UI.
		Run("leave Farm01/Level/Pasture " + Tractor);
		Assert.False(Active(Gui + "CattleAreaGUI/Panel"));
		Assert.Empty(Object.FindObjectsOfType<GameCattleStatusUI>());
	}

	[Fact]
	public void CattleGiveMilkAndFertiliserOntoABoxTrailer()
	{
		ObjectCarrier animals = Hitch("AnimalTrailer");
		Load(animals, DynamicObject.DynamicObjectType.DOT_COW, 1);
		DriveTo(Pasture + "CattleSpot [2]");
		// The cow is placed and produces for 11 seconds, then the animal trailer is swapped for
		// the box trailer before the tractor enters the pasture again.
		Run("click \"" + Pasture + "CattleSpot [2]/CattlePlantUI(Clone)/Place\"", "wait 11",
			"click " + Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Detach",
			"enter " + Tractor + "/Hook Farm01/Level/BoxTrailer/Hook", "click " + Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Attach",
			"enter Farm01/Level/Pasture " + Tractor, "wait 0.5");
		GameCattle cow = Find<CattleSpot>(Pasture + "CattleSpot [2]").Cattle;

		// Each click moves a single unit: the box trailer gets one milk and one fertilizer sack
		// and the cow keeps 1 milk.
		Run("click Farm01/CattleStatusUI(Clone)/CollectMilk", "click Farm01/CattleStatusUI(Clone)/CollectFertilizer");

		ObjectCarrier box = Find<ObjectCarrier>("Farm01/Level/BoxTrailer");
		Assert.Equal(1, box.ItemAmount(DynamicObject.DynamicObjectType.DOT_MILK));
		Assert.Equal(1, box.ItemAmount(DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK));
		Assert.Equal(1, cow.MilkAmount);
		// The young cow's CollectCattle button stays hidden.
		Assert.False(Active("Farm01/CattleStatusUI(Clone)/CollectCattle"));
	}
}
