// The vehicles: the tractor and the combine that the player drives, the trailer and the tools they pull.
// The same builders make the level's vehicles and the prefabs that the game instantiates.
using UnityEngine;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Set first in BuildVehiclePrefabs; Driven copies it into each AttachmentSlot, so a
		/// vehicle built before it is set gets a null joint prefab.
		/// </summary>
		static ConfigurableJoint hookJointPrefab;

		static Rigidbody Body(GameObject go, Vector3 size, bool kinematic)
		{
			Rigidbody body = Add<Rigidbody>(go);
			body.isKinematic = kinematic;
			Add<BoxCollider>(go).size = size;
			return body;
		}

		/// <summary>
		/// The sprite is looked up by the same name given as vehicleName, such as Tractor.
		/// </summary>
		static T Vehicle<T>(GameObject go, Vehicle.VehicleType type, string name) where T : Vehicle
		{
			T vehicle = Add<T>(go);
			vehicle.type = type;
			vehicle.vehicleName = name;
			vehicle.vehicleImage = Sprite(name);
			return vehicle;
		}

		// A vehicle the player drives: joystick input to CarExternalInput, CarControl moving its body; its hook,
		// its minimap icon, and its camera rig and sun that follow it.
		static Vehicle Driven(string name, Transform parent, Vector3 position, Vehicle.VehicleType type, string vehicleName)
		{
			GameObject go = Obj(name, parent, position);
			// Tagged Player; pulled vehicles carry their tag only on their hook.
			go.tag = GameObjectTags.Player;
			// A 2 by 2 by 4 dynamic body, spanning z from -2 to 2.
			Rigidbody body = Body(go, new Vector3(2, 2, 4), false);
			Vehicle vehicle = Vehicle<Vehicle>(go, type, vehicleName);
			VehicleMovement movement = Add<VehicleMovement>(go);
			movement.vehicle = vehicle;
			movement.vehicleBody = body;
			movement.carControl = Add<CarControl>(go);
			movement.externalInput = Add<CarExternalInput>(go);
			movement.smokeParticleSystem = Add<ParticleSystem>(Obj("Smoke", go.transform));
			vehicle.vehicleMovement = movement;
			Add<VehicleCollision>(go);
			// With the body reaching z -2, the hook sits 0.5 behind the rear; a pulled vehicle's
			// hook at z 2, with its body reaching 1.5, sits 0.5 ahead of its front.
			GameObject hook = Obj("Hook", go.transform, new Vector3(0, 0.5f, -2.5f));
			Add<BoxCollider>(hook).isTrigger = true;
			AttachmentSlot slot = Add<AttachmentSlot>(hook);
			slot.hookOwnerRigidbody = body;
			slot.hookJointPrefab = hookJointPrefab;
			slot.connectSound = Clip("HookConnect");
			slot.disconnectSound = Clip("HookDisconnect");
			slot.vehicle = vehicle;
			vehicle.attachmentSlot = slot;
			MinimapDynamicIcon icon = Add<MinimapDynamicIcon>(go);
			icon.iconPrefab = mapIconPrefab;
			icon.setAsMainIcon = true;
			// Each driven vehicle, the prefabs included, carries its own camera rig.
			CameraRig(go.transform);
			return vehicle;
		}

		// The camera rig follows the vehicle; its camera becomes the main camera, and the thumb joystick turns its orbiter.
		static void CameraRig(Transform vehicle)
		{
			GameObject rig = Obj("CameraRig", vehicle);
			ObjectFollower follower = Add<ObjectFollower>(rig);
			follower.target = vehicle;
			// Position follows on all three axes, rotation only around y and with damping.
			follower.followPosition = follower.followPosX = follower.followPosY = follower.followPosZ = true;
			follower.followAngle = follower.followAngY = follower.dampAngle = true;
			GameObject orbiter = Obj("Orbiter", rig.transform);
			ControllableObjectOrbiter orbit = Add<ControllableObjectOrbiter>(orbiter);
			// Pitch stays between -15 and 40, turning at a speed of 90.
			orbit.minXAngle = -15;
			orbit.maxXAngle = 40;
			orbit.angleSpeed = 90;
			Set(orbit, "angleOffset", new Vector3(20, 0, 0));
			// The camera sits 3 up and 10 back from the orbiter.
			GameObject camera = Obj("Camera", orbiter.transform, new Vector3(0, 3, -10));
			Add<Camera>(camera);
			Add<MainCameraSetter>(camera);
			// The sun is a child of the vehicle and also follows it from 50 above.
			SimpleFollower sun = Add<SimpleFollower>(Obj("Sun", vehicle));
			sun.target = vehicle;
			sun.posOffset = new Vector3(0, 50, 0);
		}

		static Vehicle Tractor(string name, Transform parent, Vector3 position)
		{
			// global:: is needed in expressions because inside Scenes the simple name Vehicle
			// finds the method Vehicle<T> before the type.
			Vehicle tractor = Driven(name, parent, position, global::Vehicle.VehicleType.VT_TRACTOR, "Tractor");
			GameObject dust = Obj("Dust", tractor.transform);
			// Dust emission is driven by the Rigidbody that Body added, capped at 20 and enabled
			// through the Initializer's OnEnableEvent.
			RigidbodyBasedParticleEmission emission = Add<RigidbodyBasedParticleEmission>(dust);
			emission.targetRigidbody = tractor.GetComponent<Rigidbody>();
			emission.targetParticleSystem = Add<ParticleSystem>(dust);
			emission.maxEmission = 20;
			Add<Initializer>(dust).OnEnableEvent.AddListener(emission.Enable);
			return tractor;
		}

		static Vehicle Combine(string name, Transform parent, Vector3 position)
		{
			Vehicle combine = Driven(name, parent, position, global::Vehicle.VehicleType.VT_COMBINE_HAVERSTER, "Combine");
			// FarmFieldWorker harvests for VT_COMBINE_HAVERSTER and loads each harvest object into
			// objectCarrier, so the combine's wheat seeds go into these 8 slots.
			combine.farmFieldWorker = Worker(combine.gameObject, DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
			combine.objectCarrier = Carrier(combine.gameObject, 8);
			return combine;
		}

		// A pulled vehicle: a kinematic body until it is hitched, and its hook with the Attachment.
		static T Pulled<T>(string name, Transform parent, Vector3 position, Vehicle.VehicleType type, string vehicleName) where T : Vehicle
		{
			GameObject go = Obj(name, parent, position);
			Rigidbody body = Body(go, new Vector3(2, 1, 3), true);
			T vehicle = Vehicle<T>(go, type, vehicleName);
			GameObject hook = Obj("Hook", go.transform, new Vector3(0, 0.5f, 2f));
			hook.tag = GameObjectTags.VehicleTrailer;
			Add<BoxCollider>(hook).isTrigger = true;
			Attachment attachment = Add<Attachment>(hook);
			attachment.body = body;
			attachment.vehicle = vehicle;
			return vehicle;
		}

		static ObjectCarrier Carrier(GameObject go, int slots)
		{
			ObjectCarrier carrier = Add<ObjectCarrier>(go);
			carrier.targetParent = Obj("Cargo", go.transform).transform;
			carrier.slots = new ObjectSlot[slots];
			// Slots sit 1 up in two columns: i % 2 gives x of 0 or 1 and i / 2 the row, so slot 5
			// is at (1, 1, 2) and 8 slots make four rows.
			for (int i = 0; i < slots; i++) carrier.slots[i] = new ObjectSlot { positionOffset = new Vector3(i % 2, 1, i / 2) };
			carrier.animationTime = 1f;
			// One clip only, so VR_SoundSet.RandomClip always returns it.
			carrier.pickUpSound = new VR_SoundSet { clips = new[] { Clip("PickUp") } };
			return carrier;
		}

		static VehicleTrailer Trailer(string name, Transform parent, Vector3 position, Vehicle.VehicleType type, string vehicleName)
		{
			VehicleTrailer trailer = Pulled<VehicleTrailer>(name, parent, position, type, vehicleName);
			// Finds the Hook child that Pulled made and takes its Attachment.
			trailer.attachment = trailer.transform.Find("Hook").GetComponent<Attachment>();
			// objects and objectCarrier hold the same carrier, which takes only solidGoods.
			trailer.objects = trailer.objectCarrier = Carrier(trailer.gameObject, 8);
			trailer.objectCarrier.acceptedTypes = solidGoods;
			trailer.wheelAnimator = Add<WheelsAnimator>(trailer.gameObject);
			trailer.wheelAnimator.body = trailer.GetComponent<Rigidbody>();
			// WheelsAnimator turns both wheels from the trailer body's forward speed.
			trailer.wheelAnimator.wheels = new[] { Obj("WheelLeft", trailer.transform).transform, Obj("WheelRight", trailer.transform).transform };
			return trailer;
		}

		static Vehicle Tool(string name, Transform parent, Vector3 position, Vehicle.VehicleType type, string vehicleName)
		{
			Vehicle tool = Pulled<Vehicle>(name, parent, position, type, vehicleName);
			// FarmFieldWorker acts by vehicle type: the ground mixer plows and never uses the hay
			// prefab, the weed trimmer harvests hay; Tool sets no objectCarrier here.
			tool.farmFieldWorker = Worker(tool.gameObject, DynamicObject.DynamicObjectType.DOT_WHEAT_HAY);
			return tool;
		}

		static FarmFieldWorker Worker(GameObject go, DynamicObject.DynamicObjectType harvest)
		{
			FarmFieldWorker worker = Add<FarmFieldWorker>(go);
			Set(worker, "harvestPrefab", items[harvest]);
			return worker;
		}

		// The vehicle prefabs, and the garage's GameVehicles.
		static void BuildVehiclePrefabs()
		{
			// Order matters: the hook joint first, since Driven reads it; then the two driven
			// prefabs, which vehicle selection reads; then the garage list, which holds the box
			// trailer, ground mixer and weed trimmer but not the tractor or combine.
			hookJointPrefab = Add<ConfigurableJoint>(Obj("HookJoint", prefabs.transform));
			tractorPrefab = Tractor("Tractor", prefabs.transform, Vector3.zero);
			combinePrefab = Combine("Combine", prefabs.transform, Vector3.zero);
			VehicleContents vehicles = gs.GC.vehicles;
			vehicles.vehicles = new[]
			{
				GameVehicle(Trailer("BoxTrailer", prefabs.transform, Vector3.zero, global::Vehicle.VehicleType.VT_BOX_TRAILER, "Box trailer")),
				GameVehicle(Tool("GroundMixer", prefabs.transform, Vector3.zero, global::Vehicle.VehicleType.VT_GROUND_MIXER, "Ground mixer")),
				GameVehicle(Tool("WeedTrimmer", prefabs.transform, Vector3.zero, global::Vehicle.VehicleType.VT_WEED_TRIMMER, "Weed trimmer")),
			};

			GameObject hider = Ui("GarageHiderUI", prefabs.transform);
			VehicleGarageHiderUI hiderUI = Add<VehicleGarageHiderUI>(hider);
			Set(hiderUI, "cameraFacer", Add<CanvasCameraFacer>(hider));
			Set(hiderUI, "vehicleHideClip", Clip("VehicleHide"));
			Button("Hide", hider.transform, "Hide to garage", hiderUI.HideVehicleToGarage);
			vehicles.garageUIPrefab = hiderUI;
		}

		/// <summary>
		/// Set by BuildVehiclePrefabs and read by BuildVehicleSelection.
		/// </summary>
		static Vehicle tractorPrefab, combinePrefab;

		static GameVehicle GameVehicle(Vehicle prefab)
		{
			var gv = new GameVehicle { vehiclePrefab = prefab };
			// Every garage vehicle built here starts unlocked.
			Set(gv, "isUnlocked", true);
			return gv;
		}
	}
}
