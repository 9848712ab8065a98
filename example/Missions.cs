// The farms and their missions (MissionSystem's farms): each mission's objectives with their proxy prefabs.
using UnityEngine;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Register pairs this name with BuildFarm, and Green Valley uses it as its scene.
		/// </summary>
		public const string FarmSceneName = "Farm01";

		// The line of each mission's title in Languages.csv, by Mission.numerMisji.
		static readonly int[] MissionTitleLines = { 130, 145, 160 };

		/// <summary>
		/// Both farms go under GameSystem/Farms. Green Valley is marked available and gets three
		/// missions numbered 1 to 3. Sunny Hills gets only its scene and farm names here, and no
		/// missions.
		/// </summary>
		static MissionFarm[] BuildFarms()
		{
			GameObject farms = Obj("Farms", gameSystem.transform);

			MissionFarm valley = Add<MissionFarm>(Obj("GreenValley", farms.transform));
			valley.available = true;
			valley.sceneName = FarmSceneName;
			valley.farmName = "Green Valley";
			valley.farmWideImage = Sprite("GreenValleyWide");
			valley.farmMinimapImage = Sprite("GreenValleyMap");
			valley.missions = new[] { FirstHarvest(valley), OrchardMission(valley), CattleMission(valley) };

			MissionFarm hills = Add<MissionFarm>(Obj("SunnyHills", farms.transform));
			hills.sceneName = "Farm02";
			hills.farmName = "Sunny Hills";
			return new[] { valley, hills };
		}

		/// <summary>
		/// Short names for the three objective types used by the mission builders below.
		/// </summary>
		const MissionObjective.ObjectiveType Primary = MissionObjective.ObjectiveType.OT_PRIMARY;
		const MissionObjective.ObjectiveType Secondary = MissionObjective.ObjectiveType.OT_SECONDARY;
		const MissionObjective.ObjectiveType Premium = MissionObjective.ObjectiveType.OT_PREMIUM;

		// Fields, tools, the shop and the clock.
		static Mission FirstHarvest(MissionFarm farm)
		{
			// FirstHarvest has four Primary, three Secondary and three Premium objectives. Each
			// Proxy call makes its own prefab even for the same type, so plow and enter are two
			// separate ObjectiveFarmFieldChecker proxies.
			ObjectiveAttachmentChecker mixer = Proxy<ObjectiveAttachmentChecker>();
			mixer.type = global::Vehicle.VehicleType.VT_GROUND_MIXER;
			ObjectiveFarmFieldChecker plow = Proxy<ObjectiveFarmFieldChecker>();
			plow.type = ObjectiveFarmFieldChecker.ObjectiveFarmFieldCheckerType.OFFC_PLOW;
			plow.targetAmount = 0.1f;
			ObjectiveDynamicObjectHaverstListener hay = Proxy<ObjectiveDynamicObjectHaverstListener>();
			hay.objectTypes = new[] { DynamicObject.DynamicObjectType.DOT_WHEAT_HAY };
			hay.objectiveType = ObjectiveDynamicObjectHaverstListener.ObjectiveDynamicObjectHaverstListenerType.ODOHLT_FULFULL_ON_AMOUNT;
			hay.targetAmount = 1;
			ObjectiveFarmFieldChecker enter = Proxy<ObjectiveFarmFieldChecker>();
			enter.type = ObjectiveFarmFieldChecker.ObjectiveFarmFieldCheckerType.OFFC_ENTER_FARM_FIELD;
			enter.targetEnterAmount = 1;
			ObjectiveDynamicObjectToStore sell = Proxy<ObjectiveDynamicObjectToStore>();
			sell.type = ObjectiveDynamicObjectToStore.ObjectiveDynamicObjectToStoreType.ODOTST_SELL;
			sell.objectType = DynamicObject.DynamicObjectType.DOT_APPLE_CRATE;
			sell.targetAmount = 1;
			ObjectiveFuel fuel = Proxy<ObjectiveFuel>();
			fuel.targetFuel = 99;
			ObjectiveChecker checker = Proxy<ObjectiveChecker>();
			// Set to 2, while this mission lists three Secondary objectives: enter, sell and fuel.
			checker.secondaryObjectivesToFulfill = 2;
			ObjectiveTimer timer = Proxy<ObjectiveTimer>();
			timer.targetSeconds = 60;
			return Mission(farm, "FirstHarvest", 1,
				Objective(Primary, Proxy<ObjectiveVehicleChecker>()), Objective(Primary, mixer), Objective(Primary, plow), Objective(Primary, hay),
				Objective(Secondary, enter), Objective(Secondary, sell), Objective(Secondary, fuel), Objective(Premium, checker), Objective(Premium, timer), Objective(Premium, Cash(2000)));
		}

		// Trees, the shed and the map.
		static Mission OrchardMission(MissionFarm farm)
		{
			ObjectivePlantTrees plant = Proxy<ObjectivePlantTrees>();
			plant.amount = 1;
			ObjectiveGameTree fruit = Proxy<ObjectiveGameTree>();
			fruit.type = ObjectiveGameTree.ObjectivePlantTreesType.OPTT_COLLECT_FRUIT;
			fruit.amount = 1;
			ObjectiveGameTree enter = Proxy<ObjectiveGameTree>();
			enter.type = ObjectiveGameTree.ObjectivePlantTreesType.OPTT_ENTER_TREE_AREA;
			enter.amount = 1;
			ObjectiveAttachmentContentChecker seedlings = Proxy<ObjectiveAttachmentContentChecker>();
			seedlings.type = DynamicObject.DynamicObjectType.DOT_SEEDLING;
			seedlings.ObjectsLeftToLoad = 2;
			ObjectiveDynamicObjectToShed toShed = Proxy<ObjectiveDynamicObjectToShed>();
			toShed.type = ObjectiveDynamicObjectToShed.ObjectiveDynamicObjectToShedType.ODOTST_ANY;
			toShed.objectType = DynamicObject.DynamicObjectType.DOT_APPLE_CRATE;
			toShed.amountToLoad = 1;
			ObjectiveOpenMinimap map = Proxy<ObjectiveOpenMinimap>();
			// The Map button is built inside the objective's content. Its click shows
			// gs.Gui.minimap and calls MinimapOpened. The minimap is read when the button is
			// clicked, not here, since BuildGui runs only after BuildFarms.
			Button("OpenMap", map.transform, "Map", () => gs.Gui.minimap.gameObject.SetActive(true), map.MinimapOpened);
			ObjectiveShedContainingObjects stock = Proxy<ObjectiveShedContainingObjects>();
			stock.objectType = DynamicObject.DynamicObjectType.DOT_APPLE_CRATE;
			stock.type = ObjectiveShedContainingObjects.ObjectiveShedContainingObjectsType.OSCOT_AMOUNT;
			stock.amountRequired = 2;
			ObjectiveSuccesInOneSecondaryMissions oneSecondary = Proxy<ObjectiveSuccesInOneSecondaryMissions>();
			// This mission has five Secondary objectives.
			oneSecondary.secondaryObjectivesToFulfill = 1;
			return Mission(farm, "Orchard", 2,
				Objective(Primary, plant), Objective(Primary, fruit), Objective(Secondary, enter), Objective(Secondary, Proxy<ObjectiveBugSpray>()),
				Objective(Secondary, seedlings), Objective(Secondary, toShed), Objective(Secondary, map), Objective(Premium, stock),
				Objective(Premium, oneSecondary), Objective(Premium, Cash(5000)));
		}

		// Cattle, and the targets that the objectives spawn in the level.
		static Mission CattleMission(MissionFarm farm)
		{
			// Three ObjectiveGameCattle proxies share the name ObjectiveGameCattleProxy under
			// Prefabs. In build order, the host reaches the second one, milk, as
			// Prefabs/ObjectiveGameCattleProxy#2.
			ObjectiveGameCattle place = Proxy<ObjectiveGameCattle>();
			place.type = ObjectiveGameCattle.ObjectiveGameCattleType.OPCT_PLACE;
			place.amount = 1;
			ObjectiveGameCattle milk = Proxy<ObjectiveGameCattle>();
			milk.type = ObjectiveGameCattle.ObjectiveGameCattleType.OPCT_COLLECT_MILK;
			milk.amount = 1;
			ObjectiveGameCattle enter = Proxy<ObjectiveGameCattle>();
			enter.type = ObjectiveGameCattle.ObjectiveGameCattleType.OPCT_ENTER_CATTLE_AREA;
			enter.amount = 1;

			// Deliver milk to the dairy that the objective puts in the level.
			ObjectiveCounter delivery = Proxy<ObjectiveCounter>();
			delivery.targetAmount = 1;
			delivery.addSound = Clip("CounterAdd");
			// The dairy is a plain prefab under Prefabs, not an objective proxy. Its trigger
			// collider makes the host's enter command send trigger messages rather than
			// collisions, because Meet checks isTrigger on either collider.
			GameObject dairy = Obj("Dairy", prefabs.transform);
			Add<BoxCollider>(dairy).isTrigger = true;
			Add<MissionObject>(dairy).type = MissionObject.MissionObjectType.MOT_UNKNOWN;
			ObjectiveDynamicObjectTarget dairyTarget = Add<ObjectiveDynamicObjectTarget>(dairy);
			dairyTarget.type = DynamicObject.DynamicObjectType.DOT_MILK;
			// The target's OnObjectiveDone calls Add on the dairy's own ObjectiveCounterProxy, and
			// each OnObjectSpawn goes to delivery.ConnectProxy. The market below is wired the same
			// way.
			dairyTarget.OnObjectiveDone.AddListener(Add<ObjectiveCounterProxy>(dairy).Add);
			ObjectiveGameObjectSpawner dairySpawner = Add<ObjectiveGameObjectSpawner>(delivery.gameObject);
			dairySpawner.objectPrefab = dairy;
			// One place at (-30, 0, 30). The market's place at (-30, 0, 50) lies 20 units further
			// along z.
			dairySpawner.places = new[] { new ObjectiveGameObjectSpawner.Place { pos = new Vector3(-30, 0, 30) } };
			dairySpawner.OnObjectSpawn.AddListener(delivery.ConnectProxy);

			// Bring the animal trailer to the market.
			ObjectiveCounter market = Proxy<ObjectiveCounter>();
			market.targetAmount = 1;
			GameObject marketPlace = Obj("Market", prefabs.transform);
			Add<BoxCollider>(marketPlace).isTrigger = true;
			ObjectiveAttachmentTarget marketTarget = Add<ObjectiveAttachmentTarget>(marketPlace);
			marketTarget.type = global::Vehicle.VehicleType.VT_ANIMAL_TRAILER;
			marketTarget.OnObjectiveDone.AddListener(Add<ObjectiveCounterProxy>(marketPlace).Add);
			ObjectiveGameObjectSpawner marketSpawner = Add<ObjectiveGameObjectSpawner>(market.gameObject);
			marketSpawner.objectPrefab = marketPlace;
			marketSpawner.places = new[] { new ObjectiveGameObjectSpawner.Place { pos = new Vector3(-30, 0, 50) } };
			marketSpawner.OnObjectSpawn.AddListener(market.ConnectProxy);

			// Store the crates that the objective leaves in the level.
			ObjectiveDynamicObjectToShed crates = Proxy<ObjectiveDynamicObjectToShed>();
			// TAGGED_ONLY pairs with the spawner's OnObjectSpawn, which calls
			// TagObjectAsAnObjective with each spawned crate.
			crates.type = ObjectiveDynamicObjectToShed.ObjectiveDynamicObjectToShedType.ODOTST_TAGGED_ONLY;
			ObjectiveDynamicObjectSpawner crateSpawner = Add<ObjectiveDynamicObjectSpawner>(crates.gameObject);
			// Needs the apple crate entry of items, which BuildItems fills because BuildGameSystem
			// calls it before BuildFarms.
			crateSpawner.objectPrefab = items[DynamicObject.DynamicObjectType.DOT_APPLE_CRATE];
			crateSpawner.places = new[] { new ObjectiveDynamicObjectSpawner.Place { pos = new Vector3(3, 0, -10) } };
			crateSpawner.OnObjectSpawn.AddListener(crates.TagObjectAsAnObjective);

			ObjectiveAutoWin bonus = Proxy<ObjectiveAutoWin>();
			// An empty targets array is given, not null, and this content ends up carrying three
			// objective components.
			Add<ObjectiveDynamicObjectToSpot>(bonus.gameObject).targets = new Transform[0];
			Add<ObjectiveVehicleObjectChecker>(bonus.gameObject);
			// Three Primary, three Secondary and two Premium objectives.
			return Mission(farm, "Cattle", 3,
				Objective(Primary, place), Objective(Primary, milk), Objective(Primary, delivery), Objective(Secondary, enter),
				Objective(Secondary, market), Objective(Secondary, crates), Objective(Premium, bonus), Objective(Premium, Cash(10000)));
		}

		/// <summary>
		/// Each mission is a child of its farm, named by its title. MissionWinPanel is read when
		/// onMissionDone fires, after the GUI is built, not when the mission is built.
		/// </summary>
		static Mission Mission(MissionFarm farm, string title, int numerMisji, params MissionObjective[] objectives)
		{
			Mission mission = Add<Mission>(Obj(title, farm.transform));
			mission.missionTitle = title;
			mission.numerMisji = numerMisji;
			mission.languageSystem = languages;
			mission.objectives = objectives;
			mission.onMissionDone.AddListener(m => gs.Gui.MissionWinPanel.SetActive(true));
			return mission;
		}

		// An objective and its proxy prefab, whose content holds the objective's component.
		static MissionObjective Objective<T>(MissionObjective.ObjectiveType type, T component) where T : Component
		{
			// The objective takes its component type's name; for example, Cash(2000) gives
			// ObjectiveCash.
			var objective = new MissionObjective { type = type, name = typeof(T).Name, gameSystem = gameSystem };
			// The component must come from Proxy<T>, where Content's parent is the proxy root that
			// holds the MissionObjectiveProxy.
			MissionObjectiveProxy proxy = component.transform.parent.GetComponent<MissionObjectiveProxy>();
			Set(objective, "objectiveProxyPrefab", proxy);
			// The objective and its component both point at the same proxy.
			Set(component, "mop", proxy);
			return objective;
		}

		// A proxy prefab under Prefabs with the objective component on its content.
		static T Proxy<T>() where T : Component
		{
			// The proxy is named after the type; for example, Proxy<ObjectiveTimer>() makes
			// ObjectiveTimerProxy. Objectives of the same type give same-named siblings under
			// Prefabs, which the host tells apart with NAME#N.
			GameObject proxy = Obj(typeof(T).Name + "Proxy", prefabs.transform);
			GameObject content = Inactive(Obj("Content", proxy.transform));
			// The proxy's content is the Content child, which holds the objective component this
			// method returns.
			Add<MissionObjectiveProxy>(proxy).content = content;
			return Add<T>(content);
		}

		static ObjectiveCash Cash(float target)
		{
			// The three Green Valley missions use targets of 2000, 5000 and 10000.
			ObjectiveCash objective = Proxy<ObjectiveCash>();
			objective.targetCash = target;
			return objective;
		}
	}
}
