// The screen helpers where the game puts them, the debug panel with the test components, and the level's
// tools object with the scene tools, each with buttons wired to their public methods.
using UnityEngine;
using UnityEngine.UI;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		// The intro shows at start and hides itself after its time.
		static void BuildIntro()
		{
			// The intro hides through a chain of events. The Initializer's OnEnableEvent triggers
			// the delayer, which after its time of 3 calls AnimationEnd, and OnAnimationEnd then
			// deactivates the intro. Skip calls AnimationEnd at once and ends the same way.
			GameObject intro = Ui("Intro", canvas.transform);
			IntroAnimationController controller = Add<IntroAnimationController>(intro);
			controller.OnAnimationEnd.AddListener(() => intro.SetActive(false));
			EventDelayer delayer = Add<EventDelayer>(intro);
			delayer.time = 3;
			delayer.OnEvent.AddListener(controller.AnimationEnd);
			Add<Initializer>(intro).OnEnableEvent.AddListener(delayer.Trigger);
			Button("Skip", intro.transform, "Skip", controller.AnimationEnd);
		}

		static void BuildDebugPanel()
		{
			// The debug panel on the canvas gets one button for each action of each test
			// component.
			GameObject panel = Ui("DebugPanel", canvas.transform);
			PlayerDebugerBrother debug = Add<PlayerDebugerBrother>(panel);
			// Teleport buttons for each place of the level come first, followed by shed filling
			// and tree planting.
			Button("ToShed", panel.transform, "Shed", debug.TeleportPlayerToShed);
			Button("ToShop", panel.transform, "Shop", debug.TeleportPlayerToShop);
			Button("ToOrchard", panel.transform, "Orchard", debug.TeleportPlayerToTreeArea);
			Button("ToPasture", panel.transform, "Pasture", debug.TeleportPlayerToCattleArea);
			Button("ToMill", panel.transform, "Mill", debug.TeleportPlayerToWindmill);
			Button("ToPetrolStation", panel.transform, "Petrol", debug.TeleportPlayerToPetrolStation);
			Button("ToField", panel.transform, "Field", debug.TeleportPlayerToFarmField);
			Button("AddEveryItem", panel.transform, "Add every item", debug.AddEveryItemToShed);
			Button("ForcePlantTree", panel.transform, "Plant a tree", debug.ForcePlantTree);
			// Time scale buttons: 4 speeds the game up and 1 restores normal speed.
			Button("FastTime", panel.transform, "x4", () => debug.SetTimescale(4));
			Button("NormalTime", panel.transform, "x1", () => debug.SetTimescale(1));

			StringSerializationTest strings = Add<StringSerializationTest>(Ui("StringSerialization", panel.transform));
			Button("Defaults", strings.transform, "Defaults", strings.LoadDefaults);
			Button("Serialize", strings.transform, "Serialize", strings.Serialize);
			Button("Print", strings.transform, "Print", strings.Print);
			Button("Deserialize", strings.transform, "Deserialize", strings.Deserialize);
			Button("Remove", strings.transform, "Remove", strings.Remove);
			SerializationTest json = Add<SerializationTest>(Ui("JsonSerialization", panel.transform));
			Button("Defaults", json.transform, "Defaults", json.LoadDefaults);
			Button("Serialize", json.transform, "Serialize", json.Serialize);
			Button("Deserialize", json.transform, "Deserialize", json.Deserialize);
			Button("Remove", json.transform, "Remove", json.RemoveKey);
			Button("QuickTest", json.transform, "Quick test", json.QuickTest);
			// The array serialization test gets a 2 by 2 array.
			Add<ArraySerializationTest>(panel).array = new Array2D<GameObject>(2, 2);
			WylaczReklamy ads = Add<WylaczReklamy>(panel);
			Button("AdsOff", panel.transform, "Ads off", ads.WylaczReklamyFunkcja);
			OtworzStrone page = Add<OtworzStrone>(panel);
			page.adres = "https://example.com/farm";
			Button("Website", panel.transform, "Website", page.OtworzStroneWWW);
			// The FPS counter writes into its own label.
			Add<FPSCounter>(panel).FPSText = Label("FPS", panel.transform);
			Add<DeveloperConsole>(panel);
			Add<MathExtensions>(panel);
			Add<CollidersRenderer>(panel);

			GameObject window = Ui("Window", panel.transform);
			Add<WindowAnimator>(window).animationTime = 0.5f;
			GameObject highlight = Inactive(Ui("Highlight", panel.transform));
			// The glow is a mid grey. The highlight starts inactive, and the two buttons below
			// toggle it.
			Image("Glow", highlight.transform).color = new Color(0.5f, 0.5f, 0.5f);
			Add<GUIElementColorAnimator>(highlight);
			Button("ShowHighlight", panel.transform, "Highlight", () => highlight.SetActive(true));
			Button("HideHighlight", panel.transform, "No highlight", () => highlight.SetActive(false));

			RectTransform banner = (RectTransform)Image("Banner", panel.transform).transform;
			// The tweaker starts inactive and targets the banner. Its normal and ads layouts share
			// a size of 300 by 60 and a bottom-centre anchor and pivot. They differ only in
			// anchoredPosition: y is 0 normally and 100 with ads.
			AdsPositionTweaker tweaker = Add<AdsPositionTweaker>(Inactive(Ui("AdsTweaker", panel.transform)));
			tweaker.targetRectTransform = banner;
			Set(tweaker, "normalTransformData", new RectTransformData { anchoredPosition = new Vector2(0, 0), sizeDelta = new Vector2(300, 60), anchorMin = new Vector2(0.5f, 0), anchorMax = new Vector2(0.5f, 0), pivot = new Vector2(0.5f, 0) });
			Set(tweaker, "adsTransformData", new RectTransformData { anchoredPosition = new Vector2(0, 100), sizeDelta = new Vector2(300, 60), anchorMin = new Vector2(0.5f, 0), anchorMax = new Vector2(0.5f, 0), pivot = new Vector2(0.5f, 0) });
			Button("ShowAdsTweaker", panel.transform, "Ads tweaker", () => tweaker.gameObject.SetActive(true));
			Button("HideAdsTweaker", panel.transform, "No ads tweaker", () => tweaker.gameObject.SetActive(false));
			// The position buttons sit inside the tweaker, so they show only while it is active.
			Button("SetAdsPosition", tweaker.transform, "Ads position", tweaker.SetAdsPosition);
			Button("SetNormalPosition", tweaker.transform, "Normal position", tweaker.SetNormalPosition);
			Button("SaveAdsPosition", tweaker.transform, "Save ads position", tweaker.SaveAdsPosition);
			Button("SaveNormalPosition", tweaker.transform, "Save normal position", tweaker.SaveNormalPosition);

			RectTransform dragged = (RectTransform)Image("Dragged", panel.transform).transform;
			// The drag handle moves the Dragged image.
			Add<UIDragTest>(Ui("DragHandle", panel.transform)).target = dragged;

			// The pause object carries the TimeScaleStopper; Pause activates it and Resume, inside
			// it, deactivates it.
			GameObject pause = Inactive(Ui("Pause", panel.transform));
			Add<TimeScaleStopper>(pause);
			Button("PauseButton", panel.transform, "Pause", () => pause.SetActive(true));
			Button("Resume", pause.transform, "Resume", () => pause.SetActive(false));
		}

		// The screen helpers on the game's own objects.
		static void BuildScreenHelpers()
		{
			Add<AndroidAvoidSleeping>(gameSystem);
			// The return handler's OnReturn quits through gs.Quit.
			Add<AndroidReturnHandler>(gameSystem).OnReturn.AddListener(gs.Quit);

			// Options, SoundManager and FarmWindow must be children of menuGui; otherwise Find
			// returns null and the next calls throw.
			Transform options = menuGui.transform.Find("Options");
			SoundManager sounds = menuGui.transform.Find("SoundManager").GetComponent<SoundManager>();
			OnEnableEventSender sender = Add<OnEnableEventSender>(options.gameObject);
			// Menu sound 0 plays when Options opens, and sound 1 plays when it closes.
			sender.OnEnableEvent.AddListener(() => sounds.PlayMenu(0));
			sender.OnDisableEvent.AddListener(() => sounds.PlayMenu(1));
			Add<OnEnableSoundPlayer>(menuGui.transform.Find("FarmWindow").gameObject).sound = Clip("WindowOpen");

			// The hint hides itself: AutomaticTrigger triggers the delayer, which deactivates the
			// hint after its time of 5.
			GameObject hint = Ui("Hint", gameGui.transform);
			Label("Text", hint.transform, "Choose a vehicle and start");
			EventDelayer hide = Add<EventDelayer>(hint);
			hide.time = 5;
			hide.OnEvent.AddListener(() => hint.SetActive(false));
			Add<AutomaticTrigger>(hint).TriggerEvents.AddListener(hide.Trigger);

			// The paths below need the panels built by BuildFieldGui, BuildTreeAreaGui,
			// BuildCattleAreaGui and the goods panel, so this runs after BuildGameGui.
			WylaczPanele reset = Add<WylaczPanele>(gameGui.transform.Find("AbandonPanel").gameObject);
			reset.panelPola = gameGui.transform.Find("FarmFieldStatus/Panel").gameObject;
			reset.panelPastwiska = gameGui.transform.Find("CattleAreaGUI/Panel").gameObject;
			reset.panelSadu = gameGui.transform.Find("TreeAreaGUI/Panel").gameObject;
			reset.slider = gameGui.transform.Find("Joystick/Vertical").gameObject;
			reset.sliderPlynu = gameGui.transform.Find("GoodsUserPanel/Content/Fill").gameObject;
			Button abandon = gameGui.transform.Find("AbandonPanel/Abandon").GetComponent<Button>();
			// The abandon button runs restartujPanele first, then AbandonMission, in the order the
			// listeners are added.
			abandon.onClick.AddListener(reset.restartujPanele);
			abandon.onClick.AddListener(gameGui.transform.Find("AbandonPanel").GetComponent<AbandonPanel>().AbandonMission);
			// A won mission leads on: the farm window's next mission is saved, and the level ends as on Abandon.
			GameObject winPanel = gameGui.transform.Find("MissionWinPanel").gameObject;
			// abandon.onClick.Invoke runs both abandon listeners, so the Next path also resets the
			// panels.
			Button("Next", winPanel.transform, "Next", menuGui.transform.Find("FarmWindow").GetComponent<FarmWindow>().SaveMission,
				() => winPanel.SetActive(false), abandon.onClick.Invoke);
		}

		// The scene tools of the level, on its tools object.
		static void BuildTools()
		{
			// The tools object carries the scene tools and their buttons.
			GameObject tools = Obj("Tools", level.transform);
			Add<PlayerSpawnPoint>(Obj("PlayerSpawn", level.transform));

			MapToFileRenderer map = Add<MapToFileRenderer>(Obj("MapRenderer", tools.transform));
			// A 64 by 64 render texture with a 16-bit depth buffer; the map is written under the
			// file name Farm01.
			map.renderTexture = new RenderTexture(64, 64, 16);
			map.fileName = "Farm01";
			Button("RenderMap", tools.transform, "Render map", map.StartRendering);

			GameTerrain terrain = Add<GameTerrain>(Obj("Terrain", level.transform));
			// Two slices, each with its own terrain data built by TerrainSlice.
			terrain.terrainSlices = new[] { TerrainSlice(terrain, 0), TerrainSlice(terrain, 1) };
			TerrainTextureChanger changer = Add<TerrainTextureChanger>(tools);
			changer.gt = terrain;
			// Texture swaps go from index 0 to index 1.
			changer.swapFrom = 0;
			changer.swapTo = 1;
			changer.targetTexture = new Texture2D(4, 4) { name = "Autumn" };
			Button("Billboard", tools.transform, "Billboard details", changer.MakeDetailsBillboard);
			Button("Flat", tools.transform, "Flat details", changer.MakeDetailsFlat);
			Button("SwapTextures", tools.transform, "Swap textures", changer.SwapTextures);
			Button("SwapSplatMaps", tools.transform, "Swap splat maps", changer.SwapSplatMaps);

			MaterialToggler toggler = Add<MaterialToggler>(tools);
			toggler.targetRenderers = new[] { Add<MeshRenderer>(Obj("Barn", level.transform)) };
			toggler.materials = new[] { new Material((Material)null) { name = "Summer" }, new Material((Material)null) { name = "Winter" } };
			// The season buttons pass a material index to SwapMaterial: 0 for Summer, 1 for
			// Winter.
			Button("Summer", tools.transform, "Summer", () => toggler.SwapMaterial(0));
			Button("Winter", tools.transform, "Winter", () => toggler.SwapMaterial(1));

			// The area and its target share the position (0, 0, -30), and the area's trigger box
			// is 10 by 2 by 6.
			GameObject area = Obj("CollisionArea", tools.transform, new Vector3(0, 0, -30));
			CollisionAreaTest areaTest = Add<CollisionAreaTest>(area);
			areaTest.collider = Add<BoxCollider>(area);
			areaTest.collider.isTrigger = true;
			areaTest.collider.size = new Vector3(10, 2, 6);
			areaTest.colliderDistance = 2;
			Add<CollisionAreaTarget>(Obj("AreaTarget", tools.transform, new Vector3(0, 0, -30)));
			// The target is found again by name so that it can be given a collider.
			Add<BoxCollider>(tools.transform.Find("AreaTarget").gameObject);

			GameObject coin = Obj("Coin", level.transform, new Vector3(5, 0, 5));
			Add<BoxCollider>(coin);
			// Touching the coin with the player plays the Coin clip.
			Add<DestroyOnTouchWithPlayer>(coin).pickupSound = new VR_SoundSet { clips = new[] { Clip("Coin") } };

			GameObject fountain = Obj("Fountain", level.transform);
			Add<EmitterStarter>(fountain).emitters = new[] { Add<ParticleEmitter>(fountain) };

			// The spawner at (10, 0, 10) spawns copies of a HayBale prefab kept under prefabs.
			GameObjectSpawner spawner = Add<GameObjectSpawner>(Obj("BaleSpawner", level.transform, new Vector3(10, 0, 10)));
			spawner.prefab = Obj("HayBale", prefabs.transform);
			Button("SpawnBale", tools.transform, "Spawn a bale", spawner.Spawn);
		}

		/// <summary>
		/// Builds a slice with its own Terrain and new TerrainData holding two detail prototypes
		/// and three splat prototypes. The 4 by 4 alphamap has one layer per splat prototype. Layer
		/// 0 is a checkerboard: 1 where x + y is even and 0.25 where it is odd. Layer 1 is 0.5
		/// everywhere, and layer 2 stays 0. So (0, 0) gets 1, 0.5 and 0, while (1, 0) gets 0.25,
		/// 0.5 and 0.
		/// </summary>
		static TerrainSlice TerrainSlice(GameTerrain terrain, int i)
		{
			TerrainSlice slice = Add<TerrainSlice>(Obj("Slice" + i, terrain.transform));
			slice.terrain = Add<Terrain>(slice.gameObject);
			var data = new TerrainData();
			data.detailPrototypes = new[] { new DetailPrototype(), new DetailPrototype() };
			data.splatPrototypes = new[] { new SplatPrototype(), new SplatPrototype(), new SplatPrototype() };
			var alphas = new float[4, 4, 3];
			for (int x = 0; x < 4; x++)
				for (int y = 0; y < 4; y++)
				{
					alphas[x, y, 0] = (x + y) % 2 == 0 ? 1f : 0.25f;
					alphas[x, y, 1] = 0.5f;
				}
			// The map is set at offset (0, 0) and covers the whole 4 by 4 grid.
			data.SetAlphamaps(0, 0, alphas);
			slice.terrain.terrainData = data;
			return slice;
		}
	}
}
