// The orchard and the pasture: areas with spots, their plant UIs, trees and cattle, and their status UIs.
using UnityEngine;
using UnityEngine.UI;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Set by BuildOrchardPrefabs and BuildPasturePrefabs and read by BuildOrchardAndPasture,
		/// so the prefab builders have to run first; until then these are null.
		/// </summary>
		static TreeSpotPlantUI treePlantUiPrefab;
		static GameTree gameTreePrefab;
		static CattleSpotPlantUI cattlePlantUiPrefab;
		static GameCattle gameCattlePrefab;

		/// <summary>
		/// Adds an AudioSource holding the named clip; the callers here keep no reference to it, so
		/// it simply stays on the UI prefab.
		/// </summary>
		static AudioSource Sound(GameObject go, string clip)
		{
			AudioSource source = Add<AudioSource>(go);
			source.clip = Clip(clip);
			return source;
		}

		// A status slider with the fill image that the status UIs colour.
		static Slider StatusSlider(string name, Transform parent)
		{
			Slider slider = Slider(name, parent, 0, 1, 0);
			// Unity's Slider resizes the RectTransform in fillRect to match its value, so the
			// child Image has to be set as fillRect for the bar to show.
			slider.fillRect = (RectTransform)Image("Fill", slider.transform).transform;
			return slider;
		}

		// A goods target whose cases hand each type of goods to a method of its object.
		static VehicleGoodsTarget GoodsTarget(GameObject go, VehicleGoodsTarget.VehicleGoodsTargetType type, params (DynamicObject.DynamicObjectType, UnityEngine.Events.UnityAction<float>)[] cases)
		{
			// A collider already on the object is kept as it is; only an object without one gets a
			// box collider, made a trigger.
			if (go.GetComponent<Collider>() == null) Add<BoxCollider>(go).isTrigger = true;
			VehicleGoodsTarget target = Add<VehicleGoodsTarget>(go);
			target.targetType = type;
			target.supportedTypes = new VehicleGoodsCase[cases.Length];
			for (int i = 0; i < cases.Length; i++)
			{
				// Every case gets its own new FloatEvent, so listeners of different goods types
				// never mix, and all get the same required fill amount of 1.
				var goodsCase = new VehicleGoodsCase { type = cases[i].Item1, ApplyGoods = new VR.Events.FloatEvent(), requiredAmountForFill = 1 };
				// The listener receives the float the event is invoked with; for the tree, water
				// arriving this way reaches GameTree.ApplyWater.
				goodsCase.ApplyGoods.AddListener(cases[i].Item2);
				target.supportedTypes[i] = goodsCase;
			}
			return target;
		}

		/// <summary>
		/// Fills the shared treeContents in place and keeps the plant UI and tree prefabs in the
		/// fields above; it reads items[DOT_APPLE_CRATE], so the item prefabs have to exist first.
		/// </summary>
		static void BuildOrchardPrefabs()
		{
			TreeContents trees = gs.GC.treeContents;
			trees.treePlantSound = Clip("TreePlant");
			trees.treePlantParticlePrefab = Obj("PlantParticles", prefabs.transform);
			Add<ParticleSystem>(trees.treePlantParticlePrefab);
			trees.simulationSpeed = 1;

			GameObject plantUi = Ui("TreePlantUI", prefabs.transform);
			treePlantUiPrefab = Add<TreeSpotPlantUI>(plantUi);
			// The handler is PlantTree of this same prefab component.
			treePlantUiPrefab.button = Button("Plant", plantUi.transform, "Plant", treePlantUiPrefab.PlantTree);
			Sound(plantUi, "Plant");

			GameObject tree = Obj("AppleTree", prefabs.transform);
			gameTreePrefab = Add<GameTree>(tree);
			gameTreePrefab.type = "Apple";
			gameTreePrefab.fruitPrefab = items[DynamicObject.DynamicObjectType.DOT_APPLE_CRATE];
			// Set writes a member by its name; these tuning values go that way, while type and
			// fruitPrefab are assigned directly.
			Set(gameTreePrefab, "minScale", 0.2f);
			Set(gameTreePrefab, "maxScale", 1f);
			Set(gameTreePrefab, "maxAge", 20f);
			Set(gameTreePrefab, "maxWater", 10f);
			Set(gameTreePrefab, "maxBugs", 10f);
			Set(gameTreePrefab, "maxFertilization", 10f);
			Set(gameTreePrefab, "maxFruit", 5f);
			Set(gameTreePrefab, "waterUseRatio", 0.1f);
			Set(gameTreePrefab, "fertilizerUseRatio", 0.1f);
			Set(gameTreePrefab, "bugsUseRatio", 0.1f);
			Set(gameTreePrefab, "fruitRatio", 0.5f);
			// The returned target is not kept: it stays on the tree object, where water,
			// fertilizer sacks and bug repellent each reach their own GameTree method.
			GoodsTarget(tree, VehicleGoodsTarget.VehicleGoodsTargetType.VGTT_SPRAY,
				(DynamicObject.DynamicObjectType.DOT_WATER, gameTreePrefab.ApplyWater),
				(DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK, gameTreePrefab.ApplyFertilizer),
				(DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT, gameTreePrefab.ApplyBug));

			GameObject status = Ui("TreeStatusUI", prefabs.transform);
			GameTreeStatusUI statusUi = Add<GameTreeStatusUI>(status);
			Set(statusUi, "waterSlider", StatusSlider("Water", status.transform));
			Set(statusUi, "fertilizationSlider", StatusSlider("Fertilizer", status.transform));
			Set(statusUi, "bugSlider", StatusSlider("Bugs", status.transform));
			Set(statusUi, "fruitText", Label("Fruit", status.transform));
			// The field takes the button's GameObject, not the Button component.
			Set(statusUi, "collectFruitButton", Button("Collect", status.transform, "Collect", statusUi.CollectFruit).gameObject);
			statusUi.cameraFacer = Add<CanvasCameraFacer>(status);
			Sound(status, "Collect");
			trees.treeStatusUIPrefab = statusUi;
		}

		static void BuildPasturePrefabs()
		{
			// Same pattern as the orchard, except that there is no plant particle prefab.
			CattleContents cattle = gs.GC.cattleContents;
			cattle.cattlePlantSound = Clip("CattlePlace");
			cattle.simulationSpeed = 1;

			GameObject plantUi = Ui("CattlePlantUI", prefabs.transform);
			cattlePlantUiPrefab = Add<CattleSpotPlantUI>(plantUi);
			// Unlike the tree plant UI, the button field is written through Set.
			Set(cattlePlantUiPrefab, "button", Button("Place", plantUi.transform, "Place", cattlePlantUiPrefab.PlantCattle));
			Sound(plantUi, "Moo");

			GameObject cow = Obj("Cow", prefabs.transform);
			gameCattlePrefab = Add<GameCattle>(cow);
			gameCattlePrefab.type = "Cow";
			gameCattlePrefab.milkPrefab = items[DynamicObject.DynamicObjectType.DOT_MILK];
			// Cows give DOT_FERTILIZER_SACK, the same item type the tree's goods target passes to
			// ApplyFertilizer.
			gameCattlePrefab.fertilizerPrefab = items[DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK];
			gameCattlePrefab.adultCattlePrefab = items[DynamicObject.DynamicObjectType.DOT_ADULT_COW];
			Set(gameCattlePrefab, "minScale", 0.5f);
			Set(gameCattlePrefab, "maxScale", 1f);
			Set(gameCattlePrefab, "maxAge", 30f);
			Set(gameCattlePrefab, "maxWater", 10f);
			Set(gameCattlePrefab, "maxFood", 10f);
			Set(gameCattlePrefab, "milkRatio", 0.2f);
			Set(gameCattlePrefab, "maxMilk", 3f);
			Set(gameCattlePrefab, "fertilizerRatio", 0.1f);
			Set(gameCattlePrefab, "maxFertilizer", 2f);
			// The cow accepts only water and fodder; other goods types have no case here.
			GoodsTarget(cow, VehicleGoodsTarget.VehicleGoodsTargetType.VGTT_SPRAY,
				(DynamicObject.DynamicObjectType.DOT_WATER, gameCattlePrefab.ApplyWater),
				(DynamicObject.DynamicObjectType.DOT_FODDER, gameCattlePrefab.ApplyFood));
			// An array of one: the cow is the only cattle prefab.
			cattle.cattlePrefabs = new[] { gameCattlePrefab };

			GameObject status = Ui("CattleStatusUI", prefabs.transform);
			GameCattleStatusUI statusUi = Add<GameCattleStatusUI>(status);
			Set(statusUi, "foodSlider", StatusSlider("Food", status.transform));
			Set(statusUi, "waterSlider", StatusSlider("Water", status.transform));
			Set(statusUi, "ageSlider", StatusSlider("Age", status.transform));
			Set(statusUi, "milkText", Label("Milk", status.transform));
			Set(statusUi, "fertilizerText", Label("Fertilizer", status.transform));
			Set(statusUi, "cattleText", Label("Cattle", status.transform));
			Set(statusUi, "collectMilkButton", Button("CollectMilk", status.transform, "Milk", statusUi.CollectMilk).gameObject);
			Set(statusUi, "collectFerilizerButton", Button("CollectFertilizer", status.transform, "Fertilizer", statusUi.CollectFertilizer).gameObject);
			Set(statusUi, "collectCattleButton", Button("CollectCattle", status.transform, "Cow", statusUi.CollectCattle).gameObject);
			statusUi.cameraFacer = Add<CanvasCameraFacer>(status);
			cattle.cattleStatusUIPrefab = statusUi;
		}

		/// <summary>
		/// Places the orchard and the pasture as triggers using the prefabs kept by the two
		/// builders above, so it has to be called after them.
		/// </summary>
		static void BuildOrchardAndPasture()
		{
			GameObject orchard = Trigger("Orchard", new Vector3(0, 0, 30));
			orchard.GetComponent<BoxCollider>().size = new Vector3(10, 2, 10);
			// Four spots in a 2 by 2 grid, 4 apart: i % 2 * 4 - 2 gives x of -2, 2, -2, 2 and i /
			// 2 * 4 gives z of 0, 0, 4, 4. They exist before the area reloads its spots.
			for (int i = 0; i < 4; i++) Add<TreeSpot>(Obj("Spot" + i, orchard.transform, new Vector3(i % 2 * 4 - 2, 0, i / 2 * 4)));
			TreeArea area = Add<TreeArea>(orchard);
			Set(area, "plantUIPrefab", treePlantUiPrefab);
			Set(area, "gameTreePrefab", gameTreePrefab);
			area.ReloadSpots();

			GameObject pasture = Trigger("Pasture", new Vector3(30, 0, 30));
			pasture.GetComponent<BoxCollider>().size = new Vector3(10, 2, 10);
			// Three spots in a row: i * 4 - 4 gives x of -4, 0 and 4, all at z 0.
			for (int i = 0; i < 3; i++) Add<CattleSpot>(Obj("Spot" + i, pasture.transform, new Vector3(i * 4 - 4, 0, 0)));
			CattleArea cattle = Add<CattleArea>(pasture);
			Set(cattle, "plantUIPrefab", cattlePlantUiPrefab);
			Set(cattle, "gameCattlePrefab", gameCattlePrefab);
			cattle.ReloadSpots();
			// Links the pasture trigger to its CattleArea with the vehicle enter event type.
			CattleEventInfo info = Add<CattleEventInfo>(pasture);
			info.type = CattleEventInfo.CattleEventType.TET_VEHICE_ENTER;
			info.area = cattle;
		}
	}
}
