// The menu GUI: save slots and cash, options, farm choice, the farm window and the loading screen.
using UnityEngine;
using UnityEngine.UI;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the menu panels and the level listeners. The slot buttons lead from Slots to
		/// FarmSelection, its OnPlay event leads on to FarmWindow, and each panel's Back button
		/// returns one step. OnLevelEnd puts the menu back at Slots. Options must be built before
		/// the farm window, which looks up its labels. The farm window must be built before the
		/// farm selection, which takes it.
		/// </summary>
		static void BuildMenuGui()
		{
			menuGui = Ui("MenuGUI", canvas.transform);
			gs.Gui.MenuGUI = menuGui;
			Fixed(Label("Title", menuGui.transform), "Farm Game");
			Text cash = Label("Cash", menuGui.transform);
			// CashTextUpdater gets both its label and the Languages object, while the CashValue
			// label beside it gets only its text.
			CashTextUpdater cashUpdater = Add<CashTextUpdater>(cash.gameObject);
			cashUpdater.cashText = cash;
			cashUpdater.languageSystem = languages;
			Text cashValue = Label("CashValue", menuGui.transform);
			Add<SimpleCashTextUpdater>(cashValue.gameObject).cashText = cashValue;

			SoundManager sounds = BuildSoundManager();
			GameObject slots = Ui("Slots", menuGui.transform);
			GameObject options = Inactive(Ui("Options", menuGui.transform));
			GameObject farmSelection = Inactive(Ui("FarmSelection", menuGui.transform));
			GameObject farmWindow = Inactive(Ui("FarmWindow", menuGui.transform));

			Fixed(Label("Header", slots.transform), "Choose a game");
			// Three slots with ids "1", "2" and "3", named Slot1 to Slot3.
			for (int i = 1; i <= 3; i++) BuildSlot(slots, i.ToString(), farmSelection, sounds);
			Button("OptionsButton", slots.transform, null, () => options.SetActive(true), () => slots.SetActive(false));
			// Relies on the button carrying a child named Text, as BuildSlot also does.
			Fixed(Label("Text", slots.transform.Find("OptionsButton")), "Options");

			BuildOptions(options, slots);
			FarmWindow window = BuildFarmWindow(farmWindow, farmSelection);
			BuildFarmSelection(farmSelection, window, slots);
			BuildLoadingScreen();

			// This is looked up once at build time, so gameGui must already hold a child named
			// VehicleSelection.
			GameObject vehicleSelection = gameGui.transform.Find("VehicleSelection").gameObject;
			gs.levelLoader.OnLevelStart.AddListener(() => gameGui.SetActive(true));
			gs.levelLoader.OnLevelStart.AddListener(() => vehicleSelection.SetActive(true));
			// The OnLevelStart listeners are added in this order: show the game GUI, show the
			// vehicle selection, then start the mission.
			gs.levelLoader.OnLevelStart.AddListener(gs.missions.StartMission);
			// On leaving a level, StopMission and SaveStats are added before the panel switches:
			// game GUI off, menu on, farm window off, slot list on.
			gs.levelLoader.OnLevelEnd.AddListener(gs.missions.StopMission);
			gs.levelLoader.OnLevelEnd.AddListener(gs.stats.SaveStats);
			gs.levelLoader.OnLevelEnd.AddListener(() => gameGui.SetActive(false));
			gs.levelLoader.OnLevelEnd.AddListener(() => menuGui.SetActive(true));
			gs.levelLoader.OnLevelEnd.AddListener(() => farmWindow.SetActive(false));
			gs.levelLoader.OnLevelEnd.AddListener(() => slots.SetActive(true));
		}

		// A fixed label, its text set by LanguageText from the inspector's texts.
		static Text Fixed(Text text, params string[] texts)
		{
			// Each call adds its own LanguageText. For example, Fixed(label, "Options") leaves
			// texts holding the one string "Options".
			LanguageText lt = Add<LanguageText>(text.gameObject);
			lt.target = text;
			lt.texts = texts;
			return text;
		}

		/// <summary>
		/// Makes five SoundControl children, each with an AudioSource whose clip has the child's
		/// name.
		/// </summary>
		static SoundManager BuildSoundManager()
		{
			SoundManager manager = Add<SoundManager>(Ui("SoundManager", menuGui.transform));
			manager.Menuclick = Sound(manager, "MenuClick");
			manager.MenuCancel = Sound(manager, "MenuCancel");
			manager.MenuError = Sound(manager, "MenuError");
			manager.MenuBuy = Sound(manager, "MenuBuy");
			manager.MenuCancelBuy = Sound(manager, "MenuCancelBuy");
			return manager;
		}

		static SoundControl Sound(SoundManager manager, string clip)
		{
			GameObject go = Obj(clip, manager.transform);
			Add<AudioSource>(go).clip = Clip(clip);
			return Add<SoundControl>(go);
		}

		/// <summary>
		/// Builds a slot button and its trash button. A click on the slot runs, in the order added,
		/// WczytajZapis, LoadFarmsStatus, SetUsed(true) and PlayMenu(0), then hides Slots and shows
		/// FarmSelection. The trash button is a child of the slot button.
		/// </summary>
		static void BuildSlot(GameObject slots, string id, GameObject farmSelection, SoundManager sounds)
		{
			Button button = Button("Slot" + id, slots.transform, "");
			SlotButton slot = Add<SlotButton>(button.gameObject);
			slot.slotID = id;
			slot.text = button.transform.Find("Text").GetComponent<Text>();
			slot.languageSystem = languages;
			button.onClick.AddListener(slot.WczytajZapis);
			button.onClick.AddListener(gs.missions.LoadFarmsStatus);
			button.onClick.AddListener(() => slot.SetUsed(true));
			button.onClick.AddListener(() => sounds.PlayMenu(0));
			button.onClick.AddListener(() => slots.SetActive(false));
			button.onClick.AddListener(() => farmSelection.SetActive(true));

			Button trash = Button("Trash", button.transform, "X");
			SlotTrasher trasher = Add<SlotTrasher>(trash.gameObject);
			Set(trasher, "trashButton", trash);
			Set(trasher, "timeText", trash.transform.Find("Text").GetComponent<Text>());
			Set(trasher, "animator", Add<Animator>(trash.gameObject));
			// The lambda captures this call's id, so each of the three trash buttons acts on its
			// own slot. Its click runs SetID before Trash(true) and SetUsed(false).
			trash.onClick.AddListener(() => trasher.SetID(id));
			trash.onClick.AddListener(() => trasher.Trash(true));
			trash.onClick.AddListener(() => slot.SetUsed(false));
			slot.trashButton = trash.gameObject;
		}

		static void BuildOptions(GameObject options, GameObject slots)
		{
			// BuildFarmWindow finds these labels by name: Title, QualityLabel, Low, Medium, High,
			// NoOptions, SoundLabel and MusicLabel. Renaming one leaves Find returning null, and
			// the .gameObject read there then throws.
			Fixed(Label("Title", options.transform), "Options");
			Fixed(Label("QualityLabel", options.transform), "Graphics quality");
			Fixed(Label("Low", options.transform), "Low");
			Fixed(Label("Medium", options.transform), "Medium");
			Fixed(Label("High", options.transform), "High");
			Fixed(Label("NoOptions", options.transform), "No options");
			Slider quality = Slider("Quality", options.transform, 0, 2, 0);
			// With whole numbers on, the slider rounds the value it is given, so the host's set
			// command with 1.4 leaves it at 1. Its range of 0 to 2 gives three steps, one for each
			// of the Low, Medium and High labels.
			quality.wholeNumbers = true;
			QualitySlider qualitySlider = Add<QualitySlider>(quality.gameObject);
			qualitySlider.slider = quality;
			quality.onValueChanged.AddListener(qualitySlider.OnValueChange);

			Fixed(Label("SoundLabel", options.transform), "Sound");
			Slider sound = Slider("Sound", options.transform, 0, 1, 0);
			SoundSlider soundSlider = Add<SoundSlider>(sound.gameObject);
			soundSlider.slider = sound;
			// The new value is dropped, and UpdateFloat is called with no argument.
			sound.onValueChanged.AddListener(v => soundSlider.UpdateFloat());

			Fixed(Label("MusicLabel", options.transform), "Music");
			Slider music = Slider("Music", options.transform, 0, 1, 0);
			MusicSlider musicSlider = Add<MusicSlider>(music.gameObject);
			musicSlider.slider = music;
			music.onValueChanged.AddListener(v => musicSlider.UpdateFloat());

			WylaczAudioSystem audio = Add<WylaczAudioSystem>(options);
			// Needs the Audio child that BuildGameSystem created under GameSystem.
			audio.audioSystem = gameSystem.transform.Find("Audio").gameObject;
			Button("AudioOff", options.transform, "Audio off", audio.wylaczAudio);
			Button("AudioOn", options.transform, "Audio on", audio.wlaczAudio);
			Button("Back", options.transform, "Back", () => options.SetActive(false), () => slots.SetActive(true));
		}

		static void BuildFarmSelection(GameObject panel, FarmWindow window, GameObject slots)
		{
			FarmSelectionMenuUI ui = Add<FarmSelectionMenuUI>(panel);
			ui.languageSystem = languages;
			ui.background = Image("Background", panel.transform).gameObject;
			Set(ui, "farmWindow", window);
			Set(ui, "farmNameText", Label("FarmName", panel.transform));
			// Two farm maps, Farm1 and Farm2, each with three stars, the same count as the two
			// farms BuildFarms returns.
			var animators = new Animator[2];
			for (int i = 0; i < animators.Length; i++)
			{
				GameObject map = Ui("Farm" + (i + 1), panel.transform);
				animators[i] = Add<Animator>(map);
				for (int s = 1; s <= 3; s++)
				{
					FarmStar star = Add<FarmStar>(Ui("Star" + s, map.transform));
					star.starImage = Add<Image>(star.gameObject);
					star.activeColor = Color.yellow;
					star.normalColor = Color.gray;
				}
			}
			Set(ui, "farmAnimators", animators);
			Button("Previous", panel.transform, "<", ui.PreviousFarm);
			Button("Next", panel.transform, ">", ui.NextFarm);
			ui.klawiszPlayFarm = Button("Play", panel.transform, "Play", ui.Play).gameObject;
			Button unavailable = Button("Unavailable", panel.transform, "Unavailable");
			// The button is built not interactable, so the host's click command on it prints an
			// error instead of invoking onClick.
			unavailable.interactable = false;
			ui.klawiszNiedostepne = unavailable.gameObject;
			Button("Back", panel.transform, "Back", () => panel.SetActive(false), () => slots.SetActive(true));
			// This becomes the panel's OnPlay event, and its listeners hide the selection and show
			// the farm window.
			var onPlay = new UnityEngine.Events.UnityEvent();
			onPlay.AddListener(() => panel.SetActive(false));
			onPlay.AddListener(() => window.gameObject.SetActive(true));
			Set(ui, "OnPlay", onPlay);
		}

		static FarmWindow BuildFarmWindow(GameObject panel, GameObject farmSelection)
		{
			FarmWindow window = Add<FarmWindow>(panel);
			// Read through menuGui, so BuildOptions must have filled Options first.
			Transform options = menuGui.transform.Find("Options");
			window.languageSystem = languages;
			window.wierszeTytulowMisji = MissionTitleLines;
			window.background = Image("Background", panel.transform).gameObject;
			Set(window, "farmWidescreenImage", Image("FarmImage", panel.transform));
			Set(window, "navBarText", Label("NavBar", panel.transform));
			window.missionNumberText = Label("MissionNumber", panel.transform);
			window.missionTitle = Label("MissionTitle", panel.transform);
			window.missionDescription = Label("MissionDescription", panel.transform);
			window.missionProgressText = Label("MissionProgress", panel.transform);
			window.missionProgressBar = Slider("MissionProgressBar", panel.transform, 0, 1, 0);
			Button("PreviousMission", panel.transform, "<", window.PreviousMission);
			Button("NextMission", panel.transform, ">", window.NextMission);
			// The click runs LoadMission and the level loader's LoadLevel. The field keeps the
			// button's Text child, not the button itself.
			window.playButton = Button("Play", panel.transform, "", window.LoadMission, gs.levelLoader.LoadLevel).transform.Find("Text").gameObject;
			window.playButtonLoading = Label("PlayLoading", panel.transform).gameObject;
			window.playVehicle = Label("PlayVehicle", panel.transform).gameObject;
			window.opcje = options.Find("Title").gameObject;
			window.dzwiek = options.Find("SoundLabel").gameObject;
			window.muzyka = options.Find("MusicLabel").gameObject;
			window.jakoscGrafiki = options.Find("QualityLabel").gameObject;
			window.niska = options.Find("Low").gameObject;
			window.srednia = options.Find("Medium").gameObject;
			window.wysoka = options.Find("High").gameObject;
			window.brakOpcji = options.Find("NoOptions").gameObject;
			Button("Back", panel.transform, "Back", () => panel.SetActive(false), () => farmSelection.SetActive(true));
			return window;
		}

		static void BuildLoadingScreen()
		{
			// Parented to the canvas rather than MenuGUI, so the menu's active state does not
			// affect it.
			GameObject panel = Inactive(Ui("LoadingScreen", canvas.transform));
			LoadingScreen loading = Add<LoadingScreen>(panel);
			loading.progressSlider = Slider("Progress", panel.transform, 0, 1, 0);
			loading.startLevelButton = Button("Start", panel.transform, "Start", gs.levelLoader.StartLevel).gameObject;
			gs.Gui.loadingScreen = loading;
		}
	}
}
