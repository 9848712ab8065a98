// The farm level scene, registered under the farm's sceneName: the Level and its (inactive) content.
using UnityEngine;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Parent of all level content. BuildFarm sets it before calling the other builders;
		/// Trigger, LooseItem, GoodsVehicle and BuildTools all parent to it and would fail with it
		/// unset.
		/// </summary>
		static GameObject level;

		static void BuildFarm()
		{
			GameObject root = Obj(FarmSceneName, null);
			// The Level child is made inactive and handed to the Level component as
			// levelGameObject, and everything built below goes under it.
			level = Inactive(Obj("Level", root.transform));
			Set(Add<Level>(root), "levelGameObject", level);
			Add<LevelEventListener>(root);
			// BuildLevelVehicles also builds the level economy, whose loose goods need the item
			// prefabs to exist already.
			BuildLevelVehicles();
			BuildField();
			BuildOrchardAndPasture();
			BuildTools();
			// The root is activated only once its content is in place.
			root.SetActive(true);
		}

		static void BuildLevelVehicles()
		{
			Tractor("Tractor", level.transform, new Vector3(0, 0, 0));
			// The vehicles stand in a row at z = -6, six units apart on x from -6 to 30, with the
			// tractor at the origin.
			VehicleTrailer trailer = Trailer("BoxTrailer", level.transform, new Vector3(0, 0, -6), global::Vehicle.VehicleType.VT_BOX_TRAILER, "Box trailer");
			// The box trailer is passed on so that its loader and the loose goods can be placed
			// beside it.
			BuildLevelEconomy(trailer);
			VehicleTrailer animals = Trailer("AnimalTrailer", level.transform, new Vector3(-6, 0, -6), global::Vehicle.VehicleType.VT_ANIMAL_TRAILER, "Animal trailer");
			// The animal trailer's carrier accepts only the two cow types.
			animals.objectCarrier.acceptedTypes = new[] { DynamicObject.DynamicObjectType.DOT_COW, DynamicObject.DynamicObjectType.DOT_ADULT_COW };
			Tool("GroundMixer", level.transform, new Vector3(6, 0, -6), global::Vehicle.VehicleType.VT_GROUND_MIXER, "Ground mixer");
			Tool("WeedTrimmer", level.transform, new Vector3(12, 0, -6), global::Vehicle.VehicleType.VT_WEED_TRIMMER, "Weed trimmer");
			GoodsVehicle("FertilizerDispenser", new Vector3(18, 0, -6), global::Vehicle.VehicleType.VT_FERTILIZER_DISPENSER, "Fertilizer dispenser", DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK);
			GoodsVehicle("Sprinkler", new Vector3(24, 0, -6), global::Vehicle.VehicleType.VT_SPRINKLER, "Sprinkler", DynamicObject.DynamicObjectType.DOT_WATER, DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT);
			GoodsVehicle("GrainDispenser", new Vector3(30, 0, -6), global::Vehicle.VehicleType.VT_GRAIN_DISPENSER, "Grain dispenser", DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, DynamicObject.DynamicObjectType.DOT_FODDER);

			GameObject garage = Obj("Garage", level.transform, new Vector3(-20, 0, 0));
			Add<BoxCollider>(garage).isTrigger = true;
			VehicleGarageSpawnArea area = Add<VehicleGarageSpawnArea>(garage);
			area.target = Obj("SpawnPoint", garage.transform).transform;
			Add<TargetVehicleParent>(Obj("Vehicles", level.transform));

			GameObject fences = Obj("Fences", level.transform);
			DistanceObjectOccluder occluder = Add<DistanceObjectOccluder>(fences);
			// Three fences stand at z = 0, 40 and 80. SetChildrenAsOccludees comes after the loop
			// so that it sees them.
			for (int i = 0; i < 3; i++) Obj("Fence" + i, fences.transform, new Vector3(0, 0, 40 * i));
			occluder.SetChildrenAsOccludees();
			occluder.distance = 30;
			occluder.frequency = 0.5f;
			// The fences and the thumb joystick follow the main camera: the driven vehicle's rig.
			MainCameraChangeListener cameraListener = Add<MainCameraChangeListener>(fences);
			cameraListener.OnCameraChange.AddListener(cam => occluder.SetTarget(cam.transform));
			cameraListener.OnCameraChange.AddListener(cam => joystickThumb.joystickTarget = cam.GetComponentInParent<ControllableObjectOrbiter>());
		}
	}
}
