// The game GUI's vehicle parts: vehicle choice, the garage, the joysticks, the stats and the precision mode.
using UnityEngine;
using UnityEngine.UI;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Set by BuildJoysticks.
		/// </summary>
		static JoystickThumb joystickThumb;

		/// <summary>
		/// Builds the vehicle parts of gameGui in order; BuildVehicleSelection reads tractorPrefab
		/// and combinePrefab, so BuildVehiclePrefabs has to run before this.
		/// </summary>
		static void BuildVehicleGui()
		{
			BuildVehicleSelection();
			BuildGarage();
			BuildJoysticks();

			SpeedStats speed = Add<SpeedStats>(Ui("SpeedStats", gameGui.transform));
			speed.text = Label("Text", speed.transform);
			speed.scale = 3.6f;
			FuelStats fuel = Add<FuelStats>(Ui("FuelStats", gameGui.transform));
			fuel.text = Label("Text", fuel.transform);

			PrecisionPanel precision = Add<PrecisionPanel>(Ui("PrecisionPanel", gameGui.transform));
			precision.speedEffect = Image("SpeedEffect", precision.transform).gameObject;
			precision.precisionEffect = Image("PrecisionEffect", precision.transform).gameObject;
			precision.speedButton = Button("Precise", precision.transform, "Precise", () => precision.SetPrecision(true)).gameObject;
			precision.precisionButton = Button("Fast", precision.transform, "Fast", () => precision.SetPrecision(false)).gameObject;

			VR_UIEventSystem events = Add<VR_UIEventSystem>(Ui("UIEvents", gameGui.transform));
			// The text message prefab is built under prefabs and handed to the event system as its
			// attachment event UI; each copy faces the camera and is destroyed after a time of 3.
			GameObject message = Ui("TextMessage", prefabs.transform);
			Add<TextMessageUI>(message).text = Label("Text", message.transform);
			Add<SimpleInvertedCameraFacer>(message);
			ObjectDestroyer destroyer = Add<ObjectDestroyer>(message);
			destroyer.destroyAfterTime = true;
			destroyer.time = 3;
			Set(events, "attachmentEventUIPrefab", message.GetComponent<TextMessageUI>());
		}

		static void BuildVehicleSelection()
		{
			GameObject panel = Ui("VehicleSelection", gameGui.transform);
			// FreezerPojazdu can make the player's vehicle body kinematic.
			Add<FreezerPojazdu>(panel);
			VehicleSelectionPanel selection = Add<VehicleSelectionPanel>(panel);
			RectTransform marker = (RectTransform)Image("Selection", panel.transform).transform;
			Set(selection, "selection", marker);
			// The order matches names below, so the button with index id selects vehicles[id].
			Set(selection, "vehicles", new[] { tractorPrefab, combinePrefab });
			string[] names = { "Tractor", "Combine" };
			for (int i = 0; i < names.Length; i++)
			{
				// A copy per pass: lambdas capturing i would all share the loop variable and see
				// it as 2 once the loop ends.
				int id = i;
				// Buttons are placed 120 apart along x: 0 for the tractor, 120 for the combine.
				Button button = Button(names[i], panel.transform, names[i], () => selection.SelectVehicle(id));
				((RectTransform)button.transform).anchoredPosition = new Vector2(120 * i, 0);
				// A second listener moves the selection marker onto the clicked button; button is
				// declared inside the loop, so each lambda has its own.
				button.onClick.AddListener(() => selection.MoveSelectionTo((RectTransform)button.transform));
			}
			// The Start button also hides the whole selection panel.
			Button("Start", panel.transform, "Start", selection.StartWithCurrentVehicle, () => panel.SetActive(false));
		}

		static void BuildGarage()
		{
			// The garage button prefab, 100 by 120, which the garage panel gets as
			// vehicleButtonPrefab.
			GameObject prefab = Ui("GarageButton", prefabs.transform);
			((RectTransform)prefab.transform).sizeDelta = new Vector2(100, 120);
			VehicleGarageButton vgb = Add<VehicleGarageButton>(prefab);
			vgb.languageSystem = languages;
			vgb.vehicleImage = Image("VehicleImage", prefab.transform);
			vgb.nameText = Label("Name", prefab.transform);
			vgb.typeText = Label("Type", prefab.transform);
			vgb.lockedImage = Image("Locked", prefab.transform).gameObject;
			vgb.darkenImage = Image("Darken", prefab.transform).gameObject;
			// Half transparent black.
			vgb.darkenImage.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
			Button("Spawn", prefab.transform, "Spawn", vgb.SpawnVehicle);

			// The panel starts inactive; OpenGarage shows it and Close hides it again.
			GameObject panel = Inactive(Ui("GaragePanel", gameGui.transform));
			VehicleGaragePanel garage = Add<VehicleGaragePanel>(panel);
			garage.vehicleButtonPrefab = vgb;
			garage.itemsRect = Ui("Items", panel.transform);
			garage.vehicleContentPanel = (RectTransform)Ui("Content", garage.itemsRect.transform).transform;
			garage.scrollGarage = Add<Scrollbar>(Ui("Scrollbar", panel.transform)).gameObject;
			Button("OpenGarage", gameGui.transform, "Garage", () => panel.SetActive(true));
			Button("Close", panel.transform, "Close", () => panel.SetActive(false));
		}

		static void BuildJoysticks()
		{
			JoystickSlider slider = Add<JoystickSlider>(Ui("Joystick", gameGui.transform));
			Set(slider, "joystickHorizontalSlider", Slider("Horizontal", slider.transform, -1, 1, 0));
			Set(slider, "joystickVerticalSlider", Slider("Vertical", slider.transform, -1, 1, 0));

			joystickThumb = Add<JoystickThumb>(Ui("ThumbJoystick", gameGui.transform));
			joystickThumb.joystickThumb = (RectTransform)Image("Thumb", joystickThumb.transform).transform;
			joystickThumb.settings = new JoystickSettings { xRange = 50, yRange = 50 };
			joystickThumb.joystickAnimator = Add<Animator>(joystickThumb.gameObject);
		}
	}
}
