// The game GUI: shown while a level runs.
using UnityEngine;
using UnityEngine.UI;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The game GUI starts inactive and is stored on gs.Gui. The call order matters: the four
		/// trade buttons must exist before BuildEconomyGui hands them to Panel, and
		/// BuildVehiclePanel must run before BuildFieldGui labels its fertilizer panel.
		/// BuildScreenHelpers later finds these objects by path, so it must run afterwards.
		/// </summary>
		static void BuildGameGui()
		{
			gameGui = Inactive(Ui("GameGUI", canvas.transform));
			gs.Gui.GameGUI = gameGui;
			Text cash = Label("Cash", gameGui.transform);
			Add<SimpleCashTextUpdater>(cash.gameObject).cashText = cash;
			Add<AbandonPanel>(Ui("AbandonPanel", gameGui.transform));
			// Find looks up the AbandonPanel just created by its name, so the button goes inside
			// it.
			Button("Abandon", gameGui.transform.Find("AbandonPanel"), "Abandon");
			// The four trade buttons start hidden.
			gs.Gui.ShopButton = Inactive(Button("ShopButton", gameGui.transform, "Shop").gameObject);
			gs.Gui.ShedButton = Inactive(Button("ShedButton", gameGui.transform, "Shed").gameObject);
			gs.Gui.PetrolButton = Inactive(Button("PetrolButton", gameGui.transform, "Petrol station").gameObject);
			gs.Gui.MillButton = Inactive(Button("MillButton", gameGui.transform, "Mill").gameObject);
			gs.Gui.MissionWinPanel = Inactive(Ui("MissionWinPanel", gameGui.transform));
			BuildVehiclePanel();
			BuildVehicleGui();
			BuildEconomyGui();
			BuildFieldGui();
			BuildTreeAreaGui();
			BuildCattleAreaGui();
			BuildMinimap();
			BuildMissionGui();
		}

		static void BuildMissionGui()
		{
			SimpleStatsTimer timer = Add<SimpleStatsTimer>(Ui("Time", gameGui.transform));
			timer.timeText = Label("Text", timer.transform);

			// The objective row is a 300 by 40 prefab under prefabs that MissionPanel receives as
			// objectivePrefab; the separator is a 300 by 10 prefab next to it.
			GameObject objective = Ui("ObjectiveUI", prefabs.transform);
			((RectTransform)objective.transform).sizeDelta = new Vector2(300, 40);
			MissionObjectiveUI objectiveUi = Add<MissionObjectiveUI>(objective);
			objectiveUi.rectTransform = (RectTransform)objective.transform;
			objectiveUi.typeText = Label("Type", objective.transform);
			objectiveUi.objectiveDescription = Label("Description", objective.transform);
			objectiveUi.objectiveImage = Image("Image", objective.transform);
			// The done and failed marks start hidden.
			objectiveUi.zaliczony = Inactive(Label("Done", objective.transform, "Done").gameObject);
			objectiveUi.niezaliczony = Inactive(Label("Failed", objective.transform, "Failed").gameObject);
			objectiveUi.languageSystem = languages;
			GameObject separator = Image("SeparatorUI", prefabs.transform).gameObject;
			((RectTransform)separator.transform).sizeDelta = new Vector2(300, 10);
			Add<MissionSeparatorUI>(separator).rectTransform = (RectTransform)separator.transform;

			MissionPanel panel = Add<MissionPanel>(Ui("MissionPanel", gameGui.transform));
			// The content holder starts inactive; the Open and Close buttons call the panel's own
			// methods.
			RectTransform content = (RectTransform)Inactive(Ui("Content", panel.transform)).transform;
			Set(panel, "content", content);
			Set(panel, "objectivePrefab", objectiveUi);
			Set(panel, "separatorPrefab", separator.GetComponent<MissionSeparatorUI>());
			Button("Open", panel.transform, "Mission", panel.Open);
			Button("Close", panel.transform, "Close", panel.Close);
		}

		/// <summary>
		/// The icon prefab that BuildLevelEconomy gives to the shop and shed minimap icons.
		/// </summary>
		static RectTransform mapIconPrefab;

		/// <summary>
		/// The vehicle panel holds the attachment panel and the tool panels. The combine panel uses
		/// the vehicle type of ActivationPanel, while plow and trim use the attachment type. The
		/// fertilizer panel is a plain UI object that BuildFieldGui labels.
		/// </summary>
		static void BuildVehiclePanel()
		{
			GameObject go = Ui("VehiclePanel", gameGui.transform);
			VehiclePanel panel = Add<VehiclePanel>(go);
			gs.Gui.vehiclePanel = panel;

			AttachmentPanel attachment = Add<AttachmentPanel>(Ui("AttachmentPanel", go.transform));
			attachment.owner = panel;
			attachment.attachmentGUI = Ui("AttachmentGUI", attachment.transform);
			attachment.attachButton = Button("Attach", attachment.attachmentGUI.transform, "Attach", attachment.Attach).gameObject;
			attachment.detachButton = Button("Detach", attachment.attachmentGUI.transform, "Detach", attachment.Detatch).gameObject;
			panel.attachmentPanel = attachment;

			panel.combinePanel = ToolPanel("CombinePanel", panel, ActivationPanel.ActivationPanelType.APT_VEHICLE);
			panel.fertilizerPanel = Ui("FertilizerPanel", go.transform);
			panel.plowPanel = ToolPanel("PlowPanel", panel, ActivationPanel.ActivationPanelType.APT_ATTACHMENT);
			panel.trimPanel = ToolPanel("TrimPanel", panel, ActivationPanel.ActivationPanelType.APT_ATTACHMENT);
		}

		/// <summary>
		/// Builds an ActivationPanel under the owner with activate and deactivate buttons wired to
		/// it. It returns the panel's GameObject to fill the matching VehiclePanel field.
		/// </summary>
		static GameObject ToolPanel(string name, VehiclePanel owner, ActivationPanel.ActivationPanelType type)
		{
			ActivationPanel panel = Add<ActivationPanel>(Ui(name, owner.transform));
			panel.owner = owner;
			panel.type = type;
			panel.activationButton = Button("Activate", panel.transform, "Activate", panel.Activate).gameObject;
			panel.deactivationButton = Button("Deactivate", panel.transform, "Deactivate", panel.Deactivate).gameObject;
			return panel.gameObject;
		}

		// A row of the area panels: five boxes, or a value text, coloured red to green.
		static PanelItemInfo Info(string name, Transform parent, PanelItemInfo.PanelItemInfoType type)
		{
			PanelItemInfo info = Add<PanelItemInfo>(Ui(name, parent));
			info.panelType = type;
			// Box rows get five images before SetChildrenAsBoxes, so those are the children it
			// takes. Percent rows get a value text instead.
			if (type == PanelItemInfo.PanelItemInfoType.PIIT_BOXES)
			{
				for (int i = 1; i <= 5; i++) Image("Box" + i, info.transform);
				info.SetChildrenAsBoxes();
			}
			else
			{
				Set(info, "valueText", Label("Value", info.transform));
			}
			// The keyframes sit at 0, 0.3 and 0.7, for red, yellow and green.
			Set(info, "colors", new[]
			{
				new PanelItemInfo.ColorKeyframe { color = Color.red, value = 0f },
				new PanelItemInfo.ColorKeyframe { color = Color.yellow, value = 0.3f },
				new PanelItemInfo.ColorKeyframe { color = Color.green, value = 0.7f },
			});
			return info;
		}

		/// <summary>
		/// The orchard panel starts inactive and refreshes on a 0.5 timer. It shows water,
		/// fertilizer and bugs as boxes and fruit as a percentage.
		/// </summary>
		static void BuildTreeAreaGui()
		{
			TreeAreaGUI gui = Add<TreeAreaGUI>(Ui("TreeAreaGUI", gameGui.transform));
			GameObject panel = Inactive(Ui("Panel", gui.transform));
			Set(gui, "TreeAreaPanelUI", panel);
			Set(gui, "updateTimer", 0.5f);
			gui.amountText = Label("Trees", panel.transform);
			gui.waterInfo = Info("Water", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_BOXES);
			gui.fertilizerInfo = Info("Fertilizer", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_BOXES);
			gui.bugInfo = Info("Bugs", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_BOXES);
			gui.fruitInfo = Info("Fruit", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_PERCENT);
			gs.Gui.treesGUI = gui;
		}

		/// <summary>
		/// The pasture follows the same pattern: water and food as boxes, milk as a percentage.
		/// </summary>
		static void BuildCattleAreaGui()
		{
			CattleAreaGUI gui = Add<CattleAreaGUI>(Ui("CattleAreaGUI", gameGui.transform));
			GameObject panel = Inactive(Ui("Panel", gui.transform));
			Set(gui, "CattleAreaPanelUI", panel);
			Set(gui, "updateTimer", 0.5f);
			gui.amountText = Label("Cattle", panel.transform);
			gui.waterInfo = Info("Water", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_BOXES);
			gui.foodInfo = Info("Food", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_BOXES);
			gui.milkInfo = Info("Milk", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_PERCENT);
			gs.Gui.cattleGUI = gui;
		}

		static void BuildMinimap()
		{
			GameObject go = Inactive(Ui("MinimapPanel", gameGui.transform));
			MinimapPanel minimap = Add<MinimapPanel>(go);
			minimap.minimapScrollRect = Add<ScrollRect>(Ui("ScrollRect", go.transform));
			minimap.minimapPanel = (RectTransform)Ui("Map", minimap.minimapScrollRect.transform).transform;
			// The map content is 500 by 500 inside the scroll rect, against a map size of 1000 by
			// 1000.
			minimap.minimapPanel.sizeDelta = new Vector2(500, 500);
			minimap.minimapScrollRect.content = minimap.minimapPanel;
			minimap.minimapImage = Add<Image>(minimap.minimapPanel.gameObject);
			minimap.mapXSize = 1000;
			minimap.mapYSize = 1000;
			gs.Gui.minimap = minimap;
			// The open button lives on the game GUI because the minimap starts inactive; the other
			// buttons are inside the minimap.
			Button("OpenMap", gameGui.transform, "Map", () => go.SetActive(true));
			Button("Close", go.transform, "Close", () => go.SetActive(false));
			// Zoom in and out pass 2 and 0.5 to ScaleMultiplier, and the 1:1 button passes 1 to
			// ScaleSet.
			Button("ZoomIn", go.transform, "+", () => minimap.ScaleMultiplier(2));
			Button("ZoomOut", go.transform, "-", () => minimap.ScaleMultiplier(0.5f));
			Button("Wider", go.transform, "<>", () => minimap.ScaleDelta(0.5f));
			Button("Reset", go.transform, "1:1", () => minimap.ScaleSet(1));
		}
	}
}
