// Scene "Main": the GameSystem object with its systems, Languages, the main camera, the GUI and the prefabs.
using UnityEngine;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Host.Start loads the scene of this name first, and BuildMain is registered under it.
		/// </summary>
		public const string Main = "Main";

		// The objects that the parts of the scenes wire to each other.
		static GameObject gameSystem, languages, prefabs, canvas, menuGui, gameGui;
		/// <summary>
		/// BuildGameSystem assigns this, and BuildCamera and every GUI and mission builder read it,
		/// so BuildGameSystem has to run before them.
		/// </summary>
		static VR_GameSystem gs;

		/// <summary>
		/// Host.Start calls this before it loads Main, so every scene that LoadScene may be asked
		/// for must be registered here with its builder.
		/// </summary>
		public static void Register()
		{
			StandInHost.RegisterScene(Main, BuildMain);
			StandInHost.RegisterScene(FarmSceneName, BuildFarm);
		}

		/// <summary>
		/// The order matters. Prefabs must exist before any proxy or map icon is parented to it.
		/// The Languages object must exist before the systems that take it. The game system must
		/// exist before the camera and GUI that wire into it. The four roots are switched on only
		/// after all wiring is done, and Prefabs is not switched on here.
		/// </summary>
		static void BuildMain()
		{
			prefabs = Obj("Prefabs", null);
			mapIconPrefab = (RectTransform)Image("MapIcon", prefabs.transform).transform;
			BuildLanguages();
			BuildGameSystem();
			GameObject camera = BuildCamera();
			BuildGui();

			languages.SetActive(true);
			gameSystem.SetActive(true);
			camera.SetActive(true);
			canvas.SetActive(true);
		}

		static void BuildLanguages()
		{
			languages = Obj("Languages", null);
			Add<CSVReader>(languages).csvFile = new TextAsset(Resource("Languages.csv"));
			// BuildFarmWindow gives the same title lines to the farm window.
			Add<Language>(languages).wierszeTytulowMisji = MissionTitleLines;
		}

		static void BuildGameSystem()
		{
			gameSystem = Obj("GameSystem", null);
			gs = Add<VR_GameSystem>(gameSystem);
			gs.Events = Add<VR_EventSystem>(gameSystem);
			gs.Audio = Add<VR_AudioSystem>(gameSystem);
			GameObject audio = Obj("Audio", gameSystem.transform);
			gs.Audio.soundSource = Add<AudioSource>(Obj("Sound", audio.transform));
			gs.Audio.musicSource = Add<AudioSource>(Obj("Music", audio.transform));
			gs.missions = Add<MissionSystem>(gameSystem);
			gs.Gui = Add<GUISystem>(gameSystem);
			gs.input = Add<InputSystem>(gameSystem);
			gs.stats = Add<PlayerStats>(gameSystem);
			gs.levelLoader = Add<LevelLoader>(gameSystem);
			gs.language = Add<LanguageSystem>(gameSystem);
			gs.language.availableLanguages = new[] { "English" };
			Add<AntiDestroyOnLoad>(gameSystem);

			GameObject contents = Obj("Contents", gameSystem.transform);
			gs.GC = Add<GameContents>(contents);
			gs.GC.shed = Add<ShedStorage>(Obj("Shed", contents.transform));
			gs.GC.shed.languageSystem = languages;
			gs.GC.store = Add<ShopCenter>(Obj("Store", contents.transform));
			gs.GC.vehicles = Add<VehicleContents>(Obj("Vehicles", contents.transform));
			gs.GC.terrain = Add<TerrainContents>(Obj("Terrain", contents.transform));
			gs.GC.treeContents = Add<TreeContents>(Obj("Trees", contents.transform));
			gs.GC.cattleContents = Add<CattleContents>(Obj("Cattle", contents.transform));
			gs.GC.itemContents = Add<ItemContents>(Obj("Items", contents.transform));

			// BuildItems runs before BuildFarms because CattleMission reads items[DOT_APPLE_CRATE]
			// for its crate spawner.
			BuildItems();
			Set(gs.missions, "farms", BuildFarms());
			BuildShedSlots();
			BuildVehiclePrefabs();
			BuildOrchardPrefabs();
			BuildPasturePrefabs();
			Set(gs.missions, "objectiveDoneClip", Clip("ObjectiveDone"));
			Set(gs.missions, "objectiveFailedClip", Clip("ObjectiveFailed"));
			Set(gs.missions, "missionDoneClip", Clip("MissionDone"));
		}

		static GameObject BuildCamera()
		{
			GameObject camera = Obj("Main Camera", null);
			// Unity's Camera.main finds the camera by this tag.
			camera.tag = "MainCamera";
			Camera cam = Add<Camera>(camera);
			Add<GameCamera>(camera);
			Add<MainCameraSetter>(camera);
			Set(gs, "mainCamera", cam);
			return camera;
		}

		static void BuildGui()
		{
			canvas = Ui("Canvas", null);
			Add<Canvas>(canvas);
			Set(gs.Gui, "eventSystem", Add<UnityEngine.EventSystems.EventSystem>(Ui("EventSystem", canvas.transform)));
			// BuildGameGui runs before BuildMenuGui, which looks up VehicleSelection under the
			// game GUI.
			BuildGameGui();
			BuildMenuGui();
			BuildIntro();
			BuildDebugPanel();
			BuildScreenHelpers();
		}
	}
}
