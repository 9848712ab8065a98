/*
 * Exercises vehicle choice, the garage, driving, the camera rig and hitching through the test
 * host's scripted commands, checking objects by scene path and GUI text. Most tests begin with
 * StartDriving; the first test starts the level itself so that it can watch the preview vehicle be
 * replaced by the chosen one. Attach and Detach are the GUI button paths used to hitch a tool once
 * the tractor's hook has entered that tool's hook.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 7 (vehicle choice and garage), 8 (driving) and 9 (hitching).
public class VehicleTests : HostTest
{
	const string Gui = "Canvas/GameGUI/";
	const string Attach = Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Attach";
	const string Detach = Gui + "VehiclePanel/AttachmentPanel/AttachmentGUI/Detach";

	/// <summary>
	/// Reads the garage buttons in child order under the panel content, the order the assertions
	/// list them in.
	/// </summary>
	VehicleGarageButton[] GarageButtons()
	{
		return Find<Transform>(Gui + "GaragePanel/Items/Content").GetComponentsInChildren<VehicleGarageButton>();
	}

	[Fact]
	public void ChosenVehicleReplacesThePlayerAndTheGarageSpawnsAndHidesVehicles()
	{
		StartLevel();
		Vehicle shown = VR_GameSystem.Inst.Player;
		// Before a choice is made, the shown vehicle is a kinematic preview.
		Assert.True(shown.vehicleMovement.vehicleBody.isKinematic);

		Run("click " + Gui + "VehicleSelection/Tractor", "click " + Gui + "VehicleSelection/Start");
		Vehicle player = VR_GameSystem.Inst.Player;
		Assert.Equal("Tractor(Clone)", player.name);
		Assert.False(player.vehicleMovement.vehicleBody.isKinematic);
		// Starting destroys the preview; == null is used because Unity's overloaded equality
		// treats destroyed objects as null.
		Assert.True(shown == null);
		Assert.Equal(Vector3.zero, player.transform.position);

		Run("click " + Gui + "OpenGarage");
		VehicleGarageButton[] buttons = GarageButtons();
		Assert.Equal(new[] { "Box trailer", "Ground mixer", "Weed trimmer" }, buttons.Select(b => b.nameText.text));
		Assert.Equal(new[] { "Trailer", "Ground mixer", "Weed trimmer" }, buttons.Select(b => b.typeText.text));
		Assert.All(buttons, b => Assert.False(b.lockedImage.activeSelf));

		// Spawning the box trailer puts it at the garage spawn point and darkens its button,
		// buttons[0].
		Run("click " + Gui + "GaragePanel/Items/Content/GarageButton(Clone)#1/Spawn", "wait 0.02");
		Transform trailer = Find<Transform>("Farm01/Level/Vehicles/BoxTrailer(Clone)");
		Assert.Equal(Find<Transform>("Farm01/Level/Garage/SpawnPoint").position, trailer.position);
		Assert.True(buttons[0].darkenImage.activeSelf);

		string despawned = null;
		VR_GameSystem.Inst.Events.OnVehicleDespawn.AddListener(v => despawned = v.name);
		// Parking the trailer in the garage and clicking Hide despawns it, raises OnVehicleDespawn
		// and closes the hider UI; reopening the garage clears the darkening.
		Run("enter Farm01/Level/Garage Farm01/Level/Vehicles/BoxTrailer(Clone)", "click GarageHiderUI(Clone)/Hide");
		Assert.Null(GameObject.Find("Farm01/Level/Vehicles/BoxTrailer(Clone)"));
		Assert.Equal("BoxTrailer(Clone)", despawned);
		Assert.Null(GameObject.Find("GarageHiderUI(Clone)"));
		Run("click " + Gui + "GaragePanel/Close", "click " + Gui + "OpenGarage");
		Assert.False(buttons[0].darkenImage.activeSelf);

		// The choice comes back on the next level start; the Combine has a hook and a minimap icon too.
		Run("click " + Gui + "AbandonPanel/Abandon");
		PlayLevel();
		Run("click " + Gui + "VehicleSelection/Combine", "click " + Gui + "VehicleSelection/Start", "enter Farm01/Level/Garage Farm01/Level/BoxTrailer");
		Assert.Equal("Combine(Clone)", VR_GameSystem.Inst.Player.name);
		Assert.Contains("Combine(Clone) MinimapIcon", Show(Gui + "MinimapPanel"));
		Assert.Empty(Problems());
	}

	[Fact]
	public void EachGameVehicleSpawnsOnceIntoAFreeArea()
	{
		StartDriving();
		Run("click " + Gui + "OpenGarage");
		GameVehicle[] vehicles = VR_GameSystem.Inst.GC.vehicles.vehicles;

		// The second spawn fails while the trailer still stands in the spawn area, a repeated
		// spawn of the first fails and is logged, and once the trailer has left, the second spawn
		// succeeds.
		Assert.True(vehicles[0].Spawn());
		Assert.False(vehicles[1].Spawn());
		Run("leave Farm01/Level/Garage Farm01/Level/Vehicles/BoxTrailer(Clone)");
		Assert.False(vehicles[0].Spawn());
		Assert.Contains(log, l => l.Contains("Tried to spawn a vehicle that is already spawned"));
		Assert.True(vehicles[1].Spawn());

		vehicles[0].Despawn();
		// The wait lets a frame pass before IsSpawned and the scene object are checked.
		Run("wait 0.02");
		Assert.False(vehicles[0].IsSpawned);
		Assert.Null(GameObject.Find("Farm01/Level/Vehicles/BoxTrailer(Clone)"));
	}

	[Fact]
	public void JoystickDrivesBurningFuelAndBrakes()
	{
		StartDriving();
		VehicleMovement movement = VR_GameSystem.Inst.Player.vehicleMovement;
		Run("wait 1");
		// One second of idling leaves fuel at 99.
		Assert.Equal(99f, movement.Fuel);

		Run("set " + Gui + "Joystick/Vertical 1", "wait 2");
		Assert.True(int.Parse(TextAt(Gui + "SpeedStats/Text")) > 20);
		Assert.InRange((Find<Transform>(Tractor + "/CameraRig/Orbiter/Camera").position - movement.transform.position).magnitude, 0, 12);
		Assert.True(Find<ParticleSystem>(Tractor + "/Dust").emissionRate > 10);
		Assert.True(movement.transform.position.z > 5);
		Assert.True(int.Parse(TextAt(Gui + "FuelStats/Text")) < 99);

		// Pulling back while rolling forward applies the full brake, and the tractor stops with
		// the stick centred.
		Run("set " + Gui + "Joystick/Vertical -1");
		Assert.Equal(1f, movement.carControl.brakeInput);
		Run("set " + Gui + "Joystick/Vertical 0", "wait 3");
		Assert.Equal("00", TextAt(Gui + "SpeedStats/Text"));

		// Once stopped with the stick centred, no fuel is burned.
		float fuel = movement.Fuel;
		Run("wait 1");
		Assert.Equal(fuel, movement.Fuel);

		// Pulling back from a standstill reverses without braking.
		Run("set " + Gui + "Joystick/Vertical -1", "wait 1");
		Assert.True(movement.Speed.z < -1);
		Assert.Equal(0f, movement.carControl.brakeInput);

		// With no fuel, forward input leaves the speed at 00.
		movement.Fuel = 0;
		Run("set " + Gui + "Joystick/Vertical 0", "wait 3", "set " + Gui + "Joystick/Vertical 1", "wait 1");
		Assert.Equal("00", TextAt(Gui + "SpeedStats/Text"));

		// Disabling the movement component clears the player but leaves the tractor in the scene.
		movement.enabled = false;
		Run("wait 0.02");
		Assert.Null(VR_GameSystem.Inst.Player);
		Assert.NotNull(GameObject.Find(Tractor));
	}

	[Fact]
	public void PrecisionModeAndTheCameraOrbiter()
	{
		StartDriving();
		CarControl car = VR_GameSystem.Inst.Player.vehicleMovement.carControl;
		float drag = car.airDrag;
		// Precise mode raises air drag and shows the Fast button, which restores the exact
		// original drag.
		Run("click " + Gui + "PrecisionPanel/Precise");
		Assert.True(car.airDrag > drag);
		Assert.True(Active(Gui + "PrecisionPanel/Fast"));
		Run("click " + Gui + "PrecisionPanel/Fast");
		Assert.Equal(drag, car.airDrag);

		Transform orbiter = Find<Transform>(Tractor + "/CameraRig/Orbiter");
		Run("wait 3");
		float yaw = orbiter.localEulerAngles.y;
		Run("press " + Gui + "ThumbJoystick", "drag " + Gui + "ThumbJoystick 50 0", "wait 0.5");
		Assert.NotEqual(yaw, orbiter.localEulerAngles.y, 1);
		Run("release " + Gui + "ThumbJoystick", "wait 16");
		// Sixteen seconds after release the orbiter is back at its earlier yaw; adding 540, taking
		// mod 360 and subtracting 180 folds the difference into -180 to 180, so 359.8 against 0.1
		// gives -0.3 rather than 359.7.
		Assert.InRange((orbiter.localEulerAngles.y - yaw + 540) % 360 - 180, -0.5f, 0.5f);
		float pitch = orbiter.localEulerAngles.x;
		// Pressing again leaves the pitch where it was.
		Run("press " + Gui + "ThumbJoystick", "wait 0.1");
		Assert.Equal(pitch, orbiter.localEulerAngles.x, 1);

		Transform tractor = VR_GameSystem.Inst.Player.transform, rig = Find<Transform>(Tractor + "/CameraRig");
		// With the tractor at 5 and the rig at 355, one frame later the rig lies between 355.1 and
		// 360, moving toward 5 across the 0/360 wrap.
		tractor.eulerAngles = new Vector3(0, 5, 0);
		rig.eulerAngles = new Vector3(0, 355, 0);
		Run("wait 0.02");
		Assert.InRange(rig.eulerAngles.y, 355.1f, 360f);
		tractor.eulerAngles = new Vector3(0, 355, 0);
		rig.eulerAngles = new Vector3(0, 5, 0);
		ObjectFollower follower = rig.GetComponent<ObjectFollower>();
		// The offset is measured the short way around: rig 5 against tractor 355 gives 10, not
		// -350.
		follower.UseCurrentAngleOffset();
		Assert.Equal(10f, follower.angleOffset.y, 2);
	}

	[Fact]
	public void HitchingShowsTheToolsPanelAndItsWorkerWorks()
	{
		StartDriving();
		AttachmentEventInfo attached = null;
		VR_GameSystem.Inst.Events.OnVehicleAttach.AddListener(i => attached = i);

		// After the hooks meet, clicking Attach raises OnVehicleAttach, shows the tool's name on
		// the hook and opens PlowPanel but not TrimPanel for the mixer.
		Run("enter " + Tractor + "/Hook Farm01/Level/GroundMixer/Hook");
		Assert.True(Active(Attach));
		Run("click " + Attach);
		Assert.Equal("Ground mixer", attached.GetVehicle().vehicleName);
		Assert.Equal("Ground mixer", TextAt(Tractor + "/Hook/TextMessage(Clone)/Text"));
		Assert.True(Active(Gui + "VehiclePanel/PlowPanel"));
		Assert.False(Active(Gui + "VehiclePanel/TrimPanel"));
		Transform tractor = Find<Transform>(Tractor), mixer = Find<Transform>("Farm01/Level/GroundMixer");
		Vector3 offset = mixer.position - tractor.position;
		// After driving forward, the mixer has kept its offset from the tractor to within 0.01.
		Run("set " + Gui + "Joystick/Vertical 1", "wait 1", "set " + Gui + "Joystick/Vertical 0");
		Assert.True(tractor.position.z > 2);
		Assert.InRange((mixer.position - tractor.position - offset).magnitude, 0, 0.01f);

		FarmField field = Find<FarmField>("Farm01/Level/Field");
		// With the mixer in the field and its panel activated, one second of work raises
		// PlowQuality.
		Run("enter Farm01/Level/Field Farm01/Level/GroundMixer", "click " + Gui + "VehiclePanel/PlowPanel/Activate", "wait 1");
		Assert.True(field.PlowQuality > 0);

		Run("click " + Detach);
		Assert.False(Active(Gui + "VehiclePanel/PlowPanel"));
		Assert.Null(VR_GameSystem.Inst.Player.attachmentSlot.Attached);

		// Attaching while the vehicle panel is hidden leaves TrimPanel inactive; it is only shown
		// once the vehicle panel is active again.
		GameObject panel = FarmGame.Host.Host.FindObject(Gui + "VehiclePanel");
		panel.SetActive(false);
		Run("enter " + Tractor + "/Hook Farm01/Level/WeedTrimmer/Hook");
		VR_GameSystem.Inst.Player.attachmentSlot.Attach();
		Assert.False(FarmGame.Host.Host.FindObject(Gui + "VehiclePanel/TrimPanel").activeSelf);
		panel.SetActive(true);
		Assert.True(Active(Gui + "VehiclePanel/TrimPanel"));
	}

	[Fact]
	public void AttachingAnotherToolReplacesTheFirst()
	{
		StartDriving();
		Vehicle detached = null;
		VR_GameSystem.Inst.Events.OnVehicleDetach.AddListener(i => detached = i.GetVehicle());
		Run("enter " + Tractor + "/Hook Farm01/Level/BoxTrailer/Hook", "click " + Attach,
			"enter " + Tractor + "/Hook Farm01/Level/WeedTrimmer/Hook");

		// Attaching while the trailer is hitched detaches the trailer first, raises
		// OnVehicleDetach and leaves the trailer's body kinematic.
		VR_GameSystem.Inst.Player.attachmentSlot.Attach();

		Assert.Equal("Box trailer", detached.vehicleName);
		Assert.Equal(Vehicle.VehicleType.VT_WEED_TRIMMER, VR_GameSystem.Inst.Player.attachmentSlot.Attached.vehicle.type);
		Assert.True(Find<Rigidbody>("Farm01/Level/BoxTrailer").isKinematic);
	}
}
