/*
 * Plays missions of the first farm through the host and checks how objectives are met, failed,
 * paid and shown, how a won mission is saved, and how the minimap places and scales its icons.
 * StartMission walks the menu to the chosen mission and enters the level with a tractor. It
 * records the starting cash, then zeroes the cash and clears the log, so later cash and sound
 * checks see only what the test itself causes. The helpers look objectives up by description and
 * find the panel row bound to each one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 19 (missions) and 20 (minimap).
public class MissionTests : HostTest
{
	const string Gui = "Canvas/GameGUI/";
	/// <summary>
	/// The vehicle panel buttons that hitch and unhitch the current attachment.
	/// </summary>
	const string Attach = Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Attach";
	const string Detach = Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Detach";

	/// <summary>
	/// Read again on every use, so it always follows the mission that is current at that moment.
	/// </summary>
	Mission Current { get { return VR_GameSystem.Inst.missions.CurrentMission; } }

	MissionObjective Objective(string description)
	{
		// First throws when no objective has this description, which fails the test at once.
		return Current.objectives.First(o => o.description == description);
	}

	MissionObjectiveUI Ui(MissionObjective objective)
	{
		// Matched by reference to the objective, so this finds the row the mission panel built for
		// it.
		return Object.FindObjectsOfType<MissionObjectiveUI>().First(ui => ui.Objective == objective);
	}

	/// <summary>
	/// Cash just after the mission started, before StartMission zeroes it.
	/// </summary>
	int cashAtStart;

	void StartMission(int number)
	{
		Start();
		Run("wait 2", "click Canvas/MenuGUI/Slots/Slot1", "click Canvas/MenuGUI/FarmSelection/Play");
		// NextMission is clicked number minus one times, so StartMission(3) clicks it twice.
		for (int i = 1; i < number; i++) Run("click Canvas/MenuGUI/FarmWindow/NextMission");
		Run("click Canvas/MenuGUI/FarmWindow/Play", "wait 0.2", "click Canvas/LoadingScreen/Start",
			"click " + Gui + "VehicleSelection/Tractor", "click " + Gui + "VehicleSelection/Start");
		cashAtStart = VR_GameSystem.Inst.stats.Cash;
		// Zeroed so that reward checks count only what the test itself earns.
		VR_GameSystem.Inst.stats.Cash = 0;
		log.Clear();
	}

	[Fact]
	public void FirstHarvestListsItsObjectivesAndIsWonWhenThePrimariesAreDone()
	{
		StartMission(1);
		// Three objectives are met at the start, each paid once.
		Assert.Equal(3000, cashAtStart);
		// Ten objective proxies lie under the farm, and the opened panel lists ten rows in three
		// groups, primaries, then secondaries, then premiums, with a separator for each group.
		Assert.Equal(10, Find<Transform>("Farm01").GetComponentsInChildren<MissionObjectiveProxy>().Length);
		Run("click " + Gui + "MissionPanel/Open");
		Assert.Equal(3, Find<Transform>(Gui + "MissionPanel/Content").GetComponentsInChildren<MissionSeparatorUI>().Length);
		MissionObjectiveUI[] uis = Find<Transform>(Gui + "MissionPanel/Content").GetComponentsInChildren<MissionObjectiveUI>();
		Assert.Equal(new[] { "Primary", "Primary", "Primary", "Primary", "Secondary", "Secondary", "Secondary", "Premium", "Premium", "Premium" },
			uis.Select(u => u.typeText.text));
		Assert.Equal("Get into a vehicle", uis[0].objectiveDescription.text);
		// zaliczony is the done marker; objectives already met at the start show it.
		Assert.True(uis[0].zaliczony.activeSelf);
		Assert.True(Objective("Get into a vehicle").Fulfilled);
		Assert.True(Objective("Fill the tank").Fulfilled);

		MissionObjective mixer = Objective("Hitch the ground mixer");
		// Hitching the mixer meets its objective, marks its row done in green, plays ObjectiveDone
		// and pays at least 1000, and the one-minute objective is met as well.
		Hitch("GroundMixer");
		Assert.True(mixer.Fulfilled);
		Assert.True(Ui(mixer).zaliczony.activeSelf);
		Assert.Equal(Color.green, Ui(mixer).objectiveImage.color);
		Assert.Contains("[sound] ObjectiveDone", log);
		Assert.True(VR_GameSystem.Inst.stats.Cash >= 1000);
		Assert.True(Objective("Finish a task within a minute").Fulfilled);

		// Entering the field with both the tractor and the mixer and running the plow for 1.2 s
		// meets the field and plow objectives.
		Run("enter Farm01/Level/Field " + Tractor, "enter Farm01/Level/Field Farm01/Level/GroundMixer",
			"click " + Gui + "VehiclePanel/PlowPanel/Activate", "wait 1.2");
		Assert.True(Objective("Enter the field").Fulfilled);
		Assert.True(Objective("Plow the field").Fulfilled);

		Run("click " + Detach);
		// A crate is sold from the hitched box trailer at the shop, which also meets the
		// two-secondaries objective, yet the mission is still not done.
		ObjectCarrier trailer = Hitch("BoxTrailer");
		Load(trailer, DynamicObject.DynamicObjectType.DOT_APPLE_CRATE, 1);
		Run("enter Farm01/Level/Shop " + Tractor, "click " + Gui + "ShopButton", "click " + Gui + "ShopPanel/AppleCrate/Sell", "click " + Gui + "ShopPanel/Close");
		Assert.True(Objective("Sell an apple crate").Fulfilled);
		Assert.True(Objective("Complete two secondary objectives").Fulfilled);
		Assert.False(Current.Done);

		// Growing the crop and then trimming with the weed trimmer for 3 s completes the mission:
		// MissionDone plays, the FirstHarvest1 key is set and the win panel shows.
		Find<FarmField>("Farm01/Level/Field").GrowCrop(1);
		Run("click " + Detach);
		Hitch("WeedTrimmer");
		Run("enter Farm01/Level/Field Farm01/Level/WeedTrimmer", "click " + Gui + "VehiclePanel/TrimPanel/Activate", "wait 3");
		Assert.True(Current.Done);
		Assert.Contains("[sound] MissionDone", log);
		Assert.True(PlayerPrefsX.GetBool("FirstHarvest1"));
		Assert.True(Active(Gui + "MissionWinPanel"));

		// The win leads on to the next mission, in this run and the next.
		Run("click " + Gui + "MissionWinPanel/Next");
		Assert.True(Active("Canvas/MenuGUI/Slots"));
		// Next returns to the slots with Misja1 set to 1, so slot 1 now offers mission 02.
		Assert.Equal(1, PlayerPrefs.GetInt("Misja1"));
		Run("click Canvas/MenuGUI/Slots/Slot1", "click Canvas/MenuGUI/FarmSelection/Play");
		Assert.Equal("02", TextAt("Canvas/MenuGUI/FarmWindow/MissionNumber"));

		Start();
		// After a restart, the farm's mission states are only filled in once slot 1 is chosen;
		// before that, mission 0 reads as not done, and afterwards only mission 0 is done.
		Assert.False(VR_GameSystem.Inst.missions.GetFarm(0).missions[0].Done);
		Run("click Canvas/MenuGUI/Slots/Slot1", "click Canvas/MenuGUI/FarmSelection/Play");
		Assert.True(VR_GameSystem.Inst.missions.GetFarm(0).missions[0].Done);
		Assert.False(VR_GameSystem.Inst.missions.GetFarm(0).missions[1].Done);
		Assert.Equal("02", TextAt("Canvas/MenuGUI/FarmWindow/MissionNumber"));
	}

	[Fact]
	public void TimedObjectiveFailsPastItsTimeAndStoppingTheMissionStopsTheRest()
	{
		StartMission(1);
		Run("click " + Gui + "MissionPanel/Open");
		MissionObjective timer = Objective("Finish a task within a minute");
		GameObject proxy = Find<Transform>("Farm01").GetComponentsInChildren<MissionObjectiveProxy>().First(p => p.objective == timer).gameObject;

		// At 59 s the timed objective is still open. By 61 s it has failed: it is unavailable and
		// unmet, its row shows the failed marker, ObjectiveFailed plays and its proxy is
		// destroyed.
		Run("wait 59");
		Assert.True(timer.Available);
		Run("wait 2");
		Assert.False(timer.Available);
		Assert.False(timer.Fulfilled);
		Assert.True(Ui(timer).niezaliczony.activeSelf);
		Assert.Contains("[sound] ObjectiveFailed", log);
		// Uses == because Unity's overloaded equality reports a destroyed object as null, which a
		// plain null check would not.
		Assert.True(proxy == null);

		int failed = 0;
		// Listeners count failures during Abandon; every objective becomes unavailable, and the
		// count equals the unmet objectives less one, the timed objective that had already failed.
		foreach (MissionObjective o in Current.objectives) o.OnObjectiveFailed.AddListener(x => failed++);
		Run("click " + Gui + "AbandonPanel/Abandon");
		Assert.All(Current.objectives, o => Assert.False(o.Available));
		Assert.Equal(Current.objectives.Count(o => !o.Fulfilled) - 1, failed);
		Assert.False(Current.InProgress);
	}

	[Fact]
	public void OrchardObjectivesFollowTheTreesTheShedAndTheMap()
	{
		StartMission(2);
		Assert.Equal("Orchard", Current.missionTitle);
		Run("wait 0.1");
		ObjectCarrier trailer = Hitch("BoxTrailer");
		// Loading two seedlings onto the hitched trailer meets both the loading objective and the
		// one-secondary objective.
		Load(trailer, DynamicObject.DynamicObjectType.DOT_SEEDLING, 2);
		Assert.True(Objective("Load two seedlings").Fulfilled);
		Assert.True(Objective("Complete a secondary objective").Fulfilled);

		Run("enter Farm01/Level/Orchard " + Tractor);
		Assert.True(Objective("Enter the orchard").Fulfilled);
		// The player is moved onto the first tree spot so that its plant UI appears within half a
		// second; the path is quoted because it contains spaces.
		VR_GameSystem.Inst.Player.transform.position = Find<Transform>("Farm01/Level/Orchard/TreeSpot [0]").position;
		Run("wait 0.5", "click \"Farm01/Level/Orchard/TreeSpot [0]/TreePlantUI(Clone)/Plant\"");
		Assert.True(Objective("Plant a tree").Fulfilled);

		GameTree tree = Find<TreeSpot>("Farm01/Level/Orchard/TreeSpot [0]").Tree;
		VehicleGoodsTarget target = tree.GetComponent<VehicleGoodsTarget>();
		// Goods are applied by invoking the tree's goods cases directly. Repellent meets the spray
		// objective, and once water and fertilizer are added and 3 s pass, collecting the fruit
		// ends the mission.
		target.GetVehicleGoodsCase(DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT).ApplyGoods.Invoke(10);
		Assert.True(Objective("Spray the trees against bugs").Fulfilled);
		target.GetVehicleGoodsCase(DynamicObject.DynamicObjectType.DOT_WATER).ApplyGoods.Invoke(10);
		target.GetVehicleGoodsCase(DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK).ApplyGoods.Invoke(10);
		Run("wait 3", "click Farm01/TreeStatusUI(Clone)/Collect");
		Assert.True(Objective("Collect fruit").Fulfilled);
		Assert.True(Current.Done);

		// Collecting left one apple crate on the trailer; storing it meets the store objective,
		// while keeping two needs a second crate, stored after the shed panel is reopened.
		Assert.Equal(1, trailer.ItemAmount(DynamicObject.DynamicObjectType.DOT_APPLE_CRATE));
		Run("enter Farm01/Level/Shed " + Tractor, "click " + Gui + "ShedButton", "click " + Gui + "ShedPanel/Store");
		Assert.True(Objective("Store an apple crate in the shed").Fulfilled);
		Assert.False(Objective("Keep two apple crates in the shed").Fulfilled);
		Load(trailer, DynamicObject.DynamicObjectType.DOT_APPLE_CRATE, 1);
		Run("click " + Gui + "ShedPanel/Close", "click " + Gui + "ShedButton", "click " + Gui + "ShedPanel/Store");
		Assert.True(Objective("Keep two apple crates in the shed").Fulfilled);

		// The map objective's proxy sits under the farm root under a name only known at run time;
		// its OpenMap button meets the objective and opens the minimap panel.
		MissionObjectiveProxy mapProxy = Find<Transform>("Farm01").GetComponentsInChildren<MissionObjectiveProxy>().First(p => p.objective == Objective("Open the map"));
		Run("click Farm01/" + mapProxy.name + "/Content/OpenMap");
		Assert.True(Objective("Open the map").Fulfilled);
		Assert.True(Active(Gui + "MinimapPanel"));
	}

	[Fact]
	public void ShedObjectiveCountsTheCratesAlreadyStored()
	{
		StartMission(2);
		// Three AddEveryItem clicks leave three apple crates in the shed; after abandoning and
		// replaying, the keep-two objective is met from the stored count without any new store
		// action.
		Run("click Canvas/DebugPanel/AddEveryItem", "click Canvas/DebugPanel/AddEveryItem", "click Canvas/DebugPanel/AddEveryItem",
			"click " + Gui + "AbandonPanel/Abandon");
		PlayLevel();
		Assert.Equal(3, VR_GameSystem.Inst.GC.shed.GetItemAmount(DynamicObject.DynamicObjectType.DOT_APPLE_CRATE));
		Assert.True(Objective("Keep two apple crates in the shed").Fulfilled);
	}

	[Fact]
	public void CattleObjectivesCountTheirSpawnedTargets()
	{
		StartMission(3);
		// After 1.1 s the bonus objective is met, and a dairy and an apple crate have been spawned
		// under the farm root for later objectives.
		Run("wait 1.1");
		Assert.True(Objective("Bonus").Fulfilled);
		Assert.NotNull(GameObject.Find("Farm01/Dairy(Clone)"));
		Assert.NotNull(GameObject.Find("Farm01/AppleCrate(Clone)"));

		ObjectCarrier animals = Hitch("AnimalTrailer");
		// Reaching the market with the animal trailer meets that objective, and the spawned market
		// is gone after a 0.02 s wait.
		Run("enter Farm01/Market(Clone) " + Tractor);
		Assert.True(Objective("Bring the animal trailer to the market").Fulfilled);
		Assert.Contains("[sound] ObjectiveDone", log);
		Run("wait 0.02");
		Assert.Null(GameObject.Find("Farm01/Market(Clone)"));

		// A cow is loaded and then placed at the first cattle spot, with the player moved there so
		// its place UI appears.
		Load(animals, DynamicObject.DynamicObjectType.DOT_ADULT_COW, 1);
		Run("enter Farm01/Level/Pasture " + Tractor);
		Assert.True(Objective("Enter the pasture").Fulfilled);
		VR_GameSystem.Inst.Player.transform.position = Find<Transform>("Farm01/Level/Pasture/CattleSpot [0]").position;
		Run("wait 0.5", "click \"Farm01/Level/Pasture/CattleSpot [0]/CattlePlantUI(Clone)/Place\"");
		Assert.True(Objective("Place a cow").Fulfilled);

		Run("click " + Detach);
		ObjectCarrier box = Hitch("BoxTrailer");
		// After 6 s the pasture is left and entered again, and the cattle status UI's milk button
		// meets the collect objective; driving into the dairy then delivers the milk and finishes
		// the mission.
		Run("wait 6", "leave Farm01/Level/Pasture " + Tractor, "enter Farm01/Level/Pasture " + Tractor, "wait 0.5",
			"click Farm01/CattleStatusUI(Clone)/CollectMilk");
		Assert.True(Objective("Collect milk").Fulfilled);
		Run("enter Farm01/Dairy(Clone) " + Tractor);
		Assert.True(Objective("Deliver milk to the dairy").Fulfilled);
		Assert.True(Current.Done);

		// The roadside crate is quick-loaded onto the box trailer and stored at the shed, which
		// meets the roadside-crates objective.
		box.QuickLoad(Find<ObjectForPickup>("Farm01/AppleCrate(Clone)"));
		Run("wait 2", "enter Farm01/Level/Shed " + Tractor, "click " + Gui + "ShedButton", "click " + Gui + "ShedPanel/Store");
		Assert.True(Objective("Store the apple crates left by the road").Fulfilled);
	}

	[Fact]
	public void CashObjectiveWaitsForItsSum()
	{
		StartMission(3);
		MissionObjective cash = Objective("Earn 10.000$");
		// The reward is set to 250 so its payout can be seen: 9999 leaves the objective unmet, and
		// 10000 meets it and adds 250 at once, for 10250.
		cash.cashReward = 250;
		VR_GameSystem.Inst.stats.Cash = 9999;
		Assert.False(cash.Fulfilled);
		VR_GameSystem.Inst.stats.Cash = 10000;
		Assert.True(cash.Fulfilled);
		Assert.Equal(10250, VR_GameSystem.Inst.stats.Cash);
	}

	[Fact]
	public void MinimapCentresOnTheTractorZoomsAndMovesItsIcon()
	{
		StartMission(1);
		MinimapPanel map = Find<MinimapPanel>(Gui + "MinimapPanel");
		// With the player at (100,0,200), opening the map centres the panel on it at half of each
		// negated coordinate plus 250, which gives (200,150).
		VR_GameSystem.Inst.Player.transform.position = new Vector3(100, 0, 200);
		Run("click " + Gui + "OpenMap");
		RectTransform panel = map.minimapPanel;
		Assert.Equal(new Vector2(-50 + 250, -100 + 250), panel.anchoredPosition);
		RectTransform shop = Find<RectTransform>(Gui + "MinimapPanel/ScrollRect/Map/Shop MinimapIcon");
		Assert.Equal(new Vector2(-20, 0), shop.anchoredPosition);

		// The first ZoomIn gives a size of 1000 and doubles the shop icon's position from (-20,0)
		// to (-40,0). Two more clicks stop at 2000, and four ZoomOuts stop at 250.
		Run("click " + Gui + "MinimapPanel/ZoomIn");
		Assert.Equal(new Vector2(1000, 1000), panel.sizeDelta);
		Assert.Equal(new Vector2(-40, 0), shop.anchoredPosition);
		Run("click " + Gui + "MinimapPanel/ZoomIn", "click " + Gui + "MinimapPanel/ZoomIn");
		Assert.Equal(new Vector2(2000, 2000), panel.sizeDelta);
		Run("click " + Gui + "MinimapPanel/ZoomOut", "click " + Gui + "MinimapPanel/ZoomOut", "click " + Gui + "MinimapPanel/ZoomOut", "click " + Gui + "MinimapPanel/ZoomOut");
		Assert.Equal(new Vector2(250, 250), panel.sizeDelta);
		// Wider brings the size from 250 to 500, and Reset after a ZoomIn returns it to 500.
		Run("click " + Gui + "MinimapPanel/Wider");
		Assert.Equal(new Vector2(500, 500), panel.sizeDelta);
		Run("click " + Gui + "MinimapPanel/ZoomIn", "click " + Gui + "MinimapPanel/Reset");
		Assert.Equal(new Vector2(500, 500), panel.sizeDelta);

		RectTransform tractor = Find<RectTransform>(Gui + "MinimapPanel/ScrollRect/Map/Tractor(Clone) MinimapIcon");
		// The tractor icon follows the player within 0.02 s at half scale, so (10,0,20) maps to
		// (5,10).
		VR_GameSystem.Inst.Player.transform.position = new Vector3(10, 0, 20);
		Run("wait 0.02");
		Assert.Equal(new Vector2(5, 10), tractor.anchoredPosition);

		// Enabled again, the tractor's icon is the main icon again.
		MinimapDynamicIcon icon = VR_GameSystem.Inst.Player.GetComponent<MinimapDynamicIcon>();
		icon.enabled = false;
		// The wait lets an update run while the icon is off before it is enabled again.
		Run("wait 0.02");
		icon.enabled = true;
		Assert.Same(VR_GameSystem.Inst.Player.transform, map.MainIcon);
	}
}
