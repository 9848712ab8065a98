/*
 * Drives the farm game's host through its command strings to check the helper parts: objects saved
 * to PlayerPrefs and read back, the Array2D grid, item-info panels, screen effects and input
 * helpers, level helpers and scene tools. Each test starts the host through HostTest and sends
 * click, wait, drag, enter and key commands with Run. It then checks scene objects found by path
 * and the lines the host printed into log. A second Start inside a test restarts the host while
 * PlayerPrefs keeps what the first run wrote, which is how these tests model a later run of the
 * game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VR.Serialization;
using Xunit;

// Jobs 21 (saving objects), 22 (screen helpers) and 23 (scene tools).
public class HelperTests : HostTest
{
	/// <summary>
	/// Path prefixes that child names are appended to, to form the object paths the host's commands
	/// take; each ends in a slash so plain concatenation works.
	/// </summary>
	const string Debug = "Canvas/DebugPanel/";
	/// <summary>
	/// The level tools sit under the first farm's level, so these paths only resolve once a level
	/// is running, as in the tests that call StartDriving.
	/// </summary>
	const string Tools = "Farm01/Level/Tools/";

	[Fact]
	public void DebugPanelSavesObjectsForTheNextRun()
	{
		Start();
		// Defaults fills each test object with its preset values and Serialize stores it; the
		// asserts then read the raw stored strings, one tag-based and one JSON, under their two
		// keys.
		Run("click " + Debug + "StringSerialization/Defaults", "click " + Debug + "StringSerialization/Serialize",
			"click " + Debug + "JsonSerialization/Defaults", "click " + Debug + "JsonSerialization/Serialize");
		Assert.Contains("<playerName>Terminator</playerName>", PlayerPrefs.GetString("slot_1_player"));
		Assert.Contains("\"desc\":\"Serialize tester number 1\"", PlayerPrefs.GetString("SERIALIZATION_TEST"));

		// Restart without clearing PlayerPrefs: on startup the JSON test object reports that its
		// key already exists.
		Start();
		Assert.Contains("[Log] [SerializationTest] : Found the key!", log);
		// Cleared so the asserts below see only lines from the clicks that follow.
		log.Clear();
		// Print before Deserialize reports no player yet, and Print after it shows the loaded
		// player with its weapon, which proves the string round trip.
		Run("click " + Debug + "StringSerialization/Print", "click " + Debug + "StringSerialization/Deserialize", "click " + Debug + "StringSerialization/Print");
		Assert.Contains("[Log] [StringSerializationTest]: Player is null.", log);
		Assert.Contains(log, l => l.StartsWith("[Log] [Player] : Terminator - Level 2") && l.Contains("[Weapon] : RPG - 10DMG"));
		// Remove deletes both keys, so no stored state leaks into later runs; Problems must then
		// find no error, host or GUISystem warning lines.
		Run("click " + Debug + "JsonSerialization/Deserialize", "click " + Debug + "StringSerialization/Remove", "click " + Debug + "JsonSerialization/Remove");
		Assert.False(PlayerPrefs.HasKey("slot_1_player"));
		Assert.False(PlayerPrefs.HasKey("SERIALIZATION_TEST"));
		Assert.Empty(Problems());
	}

	[Fact]
	public void SavingRulesMissingKeysBooleansAndArray2D()
	{
		Start();
		// A key with nothing stored yields null and an error line rather than an exception.
		Assert.Null(SerializationSystem.Deserialize<StringSerializationTest.Player>("nothing"));
		Assert.Contains("[Error] [SerializationSystem]: Tried to deserialize a non-existent entry.", log);

		// Set and Get take x before y, so a 3 by 2 grid allows x from 0 to 2 and y from 0 to 1;
		// (2,0) and (0,1) are its far cells on each axis, and an unset cell such as (1,1) holds
		// the default, null for string.
		var grid = new Array2D<string>(3, 2);
		grid.Set("a", 2, 0);
		grid.Set("b", 0, 1);
		Assert.Equal("a", grid.Get(2, 0));
		Assert.Equal("b", grid.Get(0, 1));
		Assert.Null(grid.Get(1, 1));
		Assert.Equal(3, grid.SizeX());
		// A width of zero is refused with an error line and does not throw, since the test carries
		// on past the call.
		new Array2D<string>(0, 2);
		Assert.Contains("[Error] [Array2D] : Tried to create an array of xSize smaller than 1", log);
	}

	[Fact]
	public void PanelItemInfoFillsBoxesAndColoursByKeyframe()
	{
		Start();
		Run("click Canvas/MenuGUI/Slots/OptionsButton");
		PanelItemInfo boxes = Find<PanelItemInfo>("Canvas/GameGUI/TreeAreaGUI/Panel/Water");
		// The game GUI is hidden while the menu is up, so the panel and its parent are switched on
		// directly before the boxes are read.
		Find<Transform>("Canvas/GameGUI").gameObject.SetActive(true);
		Find<Transform>("Canvas/GameGUI/TreeAreaGUI/Panel").gameObject.SetActive(true);
		// Fetched once; these are the same Image components that the SetValue calls below enable
		// and recolour.
		Image[] images = boxes.GetComponentsInChildren<Image>();

		// The value sets both how many boxes are lit and one shared colour: 0.65 lights three and
		// turns all yellow, 2 lights every box green, and 0.1 lights none but still colours them
		// red.
		boxes.SetValue(0.65f);
		Assert.Equal(3, images.Count(i => i.enabled));
		Assert.All(images, i => Assert.Equal(Color.yellow, i.color));
		boxes.SetValue(2f);
		Assert.All(images, i => Assert.True(i.enabled && i.color == Color.green));
		boxes.SetValue(0.1f);
		Assert.Equal(0, images.Count(i => i.enabled));
		Assert.Equal(Color.red, images[0].color);

		PanelItemInfo percent = Find<PanelItemInfo>("Canvas/GameGUI/TreeAreaGUI/Panel/Fruit");
		// The Fruit panel shows a number instead of boxes: 0.5 is written as a percentage starting
		// with 50.0 and coloured yellow, like the boxes at 0.65.
		percent.SetValue(0.5f);
		Assert.StartsWith("50.0", TextAt("Canvas/GameGUI/TreeAreaGUI/Panel/Fruit/Value"));
		Assert.Equal(Color.yellow, Find<Text>("Canvas/GameGUI/TreeAreaGUI/Panel/Fruit/Value").color);
	}

	[Fact]
	public void ScreenHelpersAnimateDelayAndReact()
	{
		Start();
		// Starting the host already keeps the screen from sleeping and shows the intro.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(Active("Canvas/Intro"));
		CanvasGroup window = Find<CanvasGroup>(Debug + "Window");
		// The debug window fades in: just after start its alpha lies between 0.1 and 0.2, and 0.6
		// s later both the fade and the scale-up are complete.
		Assert.InRange(window.alpha, 0.1f, 0.2f);
		Run("wait 0.6");
		Assert.Equal(1f, window.alpha);
		Assert.Equal(1f, window.transform.localScale.x);
		// After 2.5 s more the intro has been hidden and the FPS counter has produced a reading.
		Run("wait 2.5");
		Assert.False(Active("Canvas/Intro"));
		Assert.StartsWith("FPS: 50", TextAt(Debug + "FPS"));

		Image glow = Find<Image>(Debug + "Highlight/Glow");
		// Showing the highlight animates the glow away from mid grey after a short wait; hiding it
		// restores the grey at once, with no wait.
		Run("click " + Debug + "ShowHighlight", "wait 0.1");
		Assert.NotEqual(new Color(0.5f, 0.5f, 0.5f), glow.color);
		Run("click " + Debug + "HideHighlight");
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), glow.color);

		RectTransform banner = Find<RectTransform>(Debug + "Banner");
		// While ads are on, the banner sits 100 units up. After AdsOff, hiding and then reshowing
		// the tweaker leaves it at the origin with a size of 300 by 60.
		Run("click " + Debug + "ShowAdsTweaker");
		Assert.Equal(new Vector2(0, 100), banner.anchoredPosition);
		Run("click " + Debug + "AdsOff", "click " + Debug + "HideAdsTweaker", "click " + Debug + "ShowAdsTweaker");
		Assert.Equal(new Vector2(0, 0), banner.anchoredPosition);
		Assert.Equal(new Vector2(300, 60), banner.sizeDelta);

		RectTransform dragged = Find<RectTransform>(Debug + "Dragged");
		// Two drag events at (10,10) and then (40,50) move the target by their difference,
		// (30,40), not to the pointer's position; releasing snaps it back to zero.
		Run("drag " + Debug + "DragHandle 10 10", "drag " + Debug + "DragHandle 40 50");
		Assert.Equal(new Vector2(30, 40), dragged.anchoredPosition);
		Run("release " + Debug + "DragHandle");
		Assert.Equal(Vector2.zero, dragged.anchoredPosition);

		// Pause sets the time scale to 0, and Resume in the pause panel sets it back to 1.
		Run("click " + Debug + "PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Run("click " + Debug + "Pause/Resume");
		Assert.Equal(1f, Time.timeScale);

		log.Clear();
		// After the clear, only these four lines may appear, in this order: the options and back
		// buttons play their menu sounds, the website button opens its link, and Escape quits.
		Run("click Canvas/MenuGUI/Slots/OptionsButton", "click Canvas/MenuGUI/Options/Back", "click " + Debug + "Website", "key Escape");
		Assert.Equal(new[] { "[sound] MenuClick", "[sound] MenuCancel", "[Application] OpenURL https://example.com/farm", "[Application] Quit" }, log);
	}

	[Fact]
	public void LevelHelpersFollowTheCameraSpawnAndResetThePanels()
	{
		// Once the tractor is chosen, the hint is shown, the tractor's camera has become the
		// game's main camera and the fence occluder tracks that camera.
		StartDriving();
		Assert.True(Active("Canvas/GameGUI/Hint"));
		Camera levelCamera = Find<Camera>(Tractor + "/CameraRig/Orbiter/Camera");
		Assert.Same(levelCamera, VR_GameSystem.Inst.MainCamera);
		Assert.Same(levelCamera.transform, Find<DistanceObjectOccluder>("Farm01/Level/Fences").target);
		Assert.True(Active("Canvas/GameGUI/FuelStats"));

		// Hitching the box trailer puts a text message under the tractor's hook, and that message
		// removes itself within 3.1 s.
		Run("enter " + Tractor + "/Hook Farm01/Level/BoxTrailer/Hook", "click Canvas/GameGUI/VehiclePanel/AttachmentPanel/AttachmentGUI/Attach");
		Assert.NotNull(GameObject.Find(Tractor + "/Hook/TextMessage(Clone)"));
		Run("wait 3.1");
		Assert.Null(GameObject.Find(Tractor + "/Hook/TextMessage(Clone)"));

		// SpawnBale creates a bale under the farm root at (10,0,10).
		Run("click " + Tools + "SpawnBale");
		Assert.Equal(new Vector3(10, 0, 10), Find<Transform>("Farm01/HayBale(Clone)").position);

		// ToShed places the player and the trailer at fixed offsets from the shed; for a shed at
		// (0,0,0), the player ends up at (-3,2,3) and the trailer at (-3,1.5,1).
		Run("click Canvas/DebugPanel/ToShed");
		Vector3 shed = Find<Transform>("Farm01/Level/Shed").position;
		Assert.Equal(shed + new Vector3(-3, 2, 3), VR_GameSystem.Inst.Player.transform.position);
		Assert.Equal(shed + new Vector3(-3, 1.5f, 1), Find<Transform>("Farm01/Level/BoxTrailer").position);
		// After the wait, the debug buttons leave one milk in the shed and a tree on the first
		// tree spot, and the hint has gone.
		Run("wait 2", "click Canvas/DebugPanel/AddEveryItem", "click Canvas/DebugPanel/ForcePlantTree");
		Assert.Equal(1, VR_GameSystem.Inst.GC.shed.GetItemAmount(DynamicObject.DynamicObjectType.DOT_MILK));
		Assert.NotNull(Find<TreeSpot>("Farm01/Level/Orchard/TreeSpot [0]").Tree);
		Assert.False(Active("Canvas/GameGUI/Hint"));

		// Driving onto the field with the stick held forward, plus a crate made from the first
		// item prefab, sets up the state that Abandon must clear: the crate, the field status
		// panel and the joystick value.
		Run("enter Farm01/Level/Field " + Tractor, "wait 0.1", "set Canvas/GameGUI/Joystick/Vertical 1");
		Object.Instantiate(VR_GameSystem.Inst.GC.itemContents.gameItems[0].itemPrefab);
		Assert.NotNull(GameObject.Find("AppleCrate(Clone)"));
		Run("click Canvas/GameGUI/AbandonPanel/Abandon");
		Assert.Null(GameObject.Find("AppleCrate(Clone)"));
		Assert.False(Find<Transform>("Canvas/GameGUI/FarmFieldStatus/Panel").gameObject.activeSelf);
		Assert.Equal(0f, Find<Slider>("Canvas/GameGUI/Joystick/Vertical").value);
	}

	[Fact]
	public void SceneToolsRenderTheMapAndChangeTheTerrain()
	{
		// Old tile images are deleted first, so the file list below holds only what this render
		// writes.
		if (Directory.Exists("MapImages")) Directory.Delete("MapImages", true);
		StartDriving();
		Run("click " + Tools + "RenderMap", "wait 0.5");
		// The map is rendered as a 2 by 2 set of tiles named by farm and tile index, sorted by
		// name before they are compared.
		string[] files = Directory.GetFiles("MapImages").Select(Path.GetFileName).OrderBy(f => f).ToArray();
		Assert.Equal(new[] { "Farm01_0_0.png", "Farm01_0_1.png", "Farm01_1_0.png", "Farm01_1_1.png" }, files);
		Assert.Contains("[Log] Map To File Rendering is 100% done.", log);

		TerrainData data = Find<Terrain>("Farm01/Level/Terrain/Slice1").terrainData;
		// Billboard switches every detail prototype of the first terrain slice to billboard grass,
		// and Flat switches them back to plain grass.
		Run("click " + Tools + "Billboard");
		Assert.All(data.detailPrototypes, d => Assert.Equal(DetailRenderMode.GrassBillboard, d.renderMode));
		// SwapTextures gives every splat prototype the autumn texture and SwapSplatMaps rewrites
		// the alpha map; in the 4 by 4 sample, layer 1 has full weight at the first cell and half
		// weight one step along the second index, and layer 0 has zero weight.
		Run("click " + Tools + "Flat", "click " + Tools + "SwapTextures", "click " + Tools + "SwapSplatMaps");
		Assert.All(data.detailPrototypes, d => Assert.Equal(DetailRenderMode.Grass, d.renderMode));
		Assert.All(data.splatPrototypes, s => Assert.Equal("Autumn", s.texture.name));
		float[,,] alphas = data.GetAlphamaps(0, 0, 4, 4);
		Assert.Equal(1f, alphas[0, 0, 1]);
		Assert.Equal(0.5f, alphas[0, 1, 1]);
		Assert.Equal(0f, alphas[0, 0, 0]);

		// Winter swaps the barn's material for the winter one.
		Run("click " + Tools + "Winter");
		Assert.Equal("Winter", Find<MeshRenderer>("Farm01/Level/Barn").material.name);

		CollisionAreaTest area = Find<CollisionAreaTest>(Tools + "CollisionArea");
		// The collision area keeps a 6 by 4 grid of nodes; the point (4,10,-28) lies inside its
		// outline on the ground plane but falls outside once height is counted.
		Assert.Equal(6, area.areaNodes.GetLength(0));
		Assert.Equal(4, area.areaNodes.GetLength(1));
		Assert.True(area.IsInAreaXZ(new Vector3(4, 10, -28)));
		Assert.False(area.IsInAreaXYZ(new Vector3(4, 10, -28)));

		log.Clear();
		// Driving the tractor into the coin plays its sound and destroys the coin object.
		Run("enter Farm01/Level/Coin " + Tractor);
		Assert.Contains("[sound] Coin", log);
		Assert.Null(GameObject.Find("Farm01/Level/Coin"));
		Assert.Empty(Problems());
	}
}
