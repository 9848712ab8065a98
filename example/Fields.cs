// The farm field, the goods vehicles that spread on it, and their panels.
using UnityEngine;
using UnityEngine.UI;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// A field trigger at (40, 0, 0), tagged FarmField. Its goods target sends each good to a
		/// FarmField method: water to ApplyWater, fertilizer to ApplyFertilizer, bug repellent to
		/// ApplyBug and wheat seeds to GrowCrop.
		/// </summary>
		static void BuildField()
		{
			GameObject go = Trigger("Field", new Vector3(40, 0, 0));
			go.tag = GameObjectTags.FarmField;
			// Trigger added the collider; it is fetched back here and enlarged to 20 by 2 by 20.
			go.GetComponent<BoxCollider>().size = new Vector3(20, 2, 20);
			FarmField field = Add<FarmField>(go);
			// The target is of the spray type, the one every goods vehicle's user lists in
			// targetTypes, so any of them can reach it.
			GoodsTarget(go, VehicleGoodsTarget.VehicleGoodsTargetType.VGTT_SPRAY,
				(DynamicObject.DynamicObjectType.DOT_WATER, field.ApplyWater),
				(DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK, field.ApplyFertilizer),
				(DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT, field.ApplyBug),
				(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, field.GrowCrop));
		}

		// A pulled vehicle that spreads the goods it is loaded with on the targets its trigger meets.
		static Vehicle GoodsVehicle(string name, Vector3 position, Vehicle.VehicleType type, string vehicleName, params DynamicObject.DynamicObjectType[] goods)
		{
			Vehicle vehicle = Pulled<Vehicle>(name, level.transform, position, type, vehicleName);
			// The sprayer trigger sits two units behind the vehicle's origin along its local z.
			GameObject sprayer = Obj("Sprayer", vehicle.transform, new Vector3(0, 0, -2));
			Add<BoxCollider>(sprayer).isTrigger = true;
			VehicleGoodsUser user = Add<VehicleGoodsUser>(sprayer);
			user.vehicle = vehicle;
			// The accepted goods are the params passed in: the sprinkler takes water and bug
			// repellent, and the grain dispenser takes wheat seeds and fodder.
			user.supportedTypes = goods;
			user.loadSound = Clip("GoodsLoad");
			// Every goods vehicle gets the same rate, amounts and modes; only the goods differ.
			Set(user, "useRate", 0.2f);
			Set(user, "amountPerObject", 1f);
			Set(user, "maxAmount", 2f);
			Set(user, "userType", VehicleGoodsUser.VehicleGoodsUserType.VGUT_TIMED);
			Set(user, "runType", VehicleGoodsUser.VehicleGoodsUserRunType.VGURT_AUTOMATIC);
			Set(user, "targetTypes", new[] { VehicleGoodsTarget.VehicleGoodsTargetType.VGTT_SPRAY });
			// The vehicle and its user point at each other.
			vehicle.goodsUser = user;
			return vehicle;
		}

		/// <summary>
		/// The field status panel starts inactive, refreshes on a 0.5 timer and shows its five rows
		/// as percentages.
		/// </summary>
		static void BuildFieldGui()
		{
			FarmFieldStatus status = Add<FarmFieldStatus>(Ui("FarmFieldStatus", gameGui.transform));
			GameObject panel = Inactive(Ui("Panel", status.transform));
			Set(status, "FarmFieldAreaUI", panel);
			Set(status, "updateTimer", 0.5f);
			status.plowQualityInfo = Info("Plow", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_PERCENT);
			status.waterInfo = Info("Water", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_PERCENT);
			status.fertilizationInfo = Info("Fertilization", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_PERCENT);
			status.cropsInfo = Info("Crops", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_PERCENT);
			status.bugInfo = Info("Bugs", panel.transform, PanelItemInfo.PanelItemInfoType.PIIT_PERCENT);
			// The fertilizerPanel comes from BuildVehiclePanel, which BuildGameGui calls first.
			Label("Text", gs.Gui.vehiclePanel.fertilizerPanel.transform, "Fertilizer dispenser");

			VehicleGoodsUserPanel goods = Add<VehicleGoodsUserPanel>(Ui("GoodsUserPanel", gameGui.transform));
			// The goods panel lists DOT_UNKNOWN first, then the five goods that the goods vehicles
			// use.
			goods.supportedTypes = new[]
			{
				DynamicObject.DynamicObjectType.DOT_UNKNOWN, DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK, DynamicObject.DynamicObjectType.DOT_WATER,
				DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT, DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, DynamicObject.DynamicObjectType.DOT_FODDER,
			};
			goods.defaultGoodsSprite = Sprite("Goods");
			goods.contentPanel = Ui("Content", goods.transform);
			// The fill slider runs from 0 to 1 and starts empty.
			goods.slider = Slider("Fill", goods.contentPanel.transform, 0, 1, 0);
			goods.image = Image("Goods", goods.contentPanel.transform);

			// The lever sits inside the content panel, and the lever and the goods panel point at
			// each other.
			VehicleGoodsLeverPanel lever = Add<VehicleGoodsLeverPanel>(Ui("Lever", goods.contentPanel.transform));
			goods.lever = lever;
			Set(lever, "owner", goods);
			Set(lever, "slider", Slider("Slider", lever.transform, 0, 1, 0));
			Set(lever, "lightIndicator", Image("Light", lever.transform));
			Set(lever, "lightIndicatorAura", Image("Aura", lever.transform));
			// The light is gray when off, red when empty and green when on.
			Set(lever, "lightIndicatorColorOff", Color.gray);
			Set(lever, "lightIndicatorColorEmpty", Color.red);
			Set(lever, "lightIndicatorColorOn", Color.green);
			Set(lever, "audioClipOff", Clip("LeverOff"));
			Set(lever, "audioClipAlmostOff", Clip("LeverAlmostOff"));
			Set(lever, "audioClipAlmostOn", Clip("LeverAlmostOn"));
			Set(lever, "audioClipOn", Clip("LeverOn"));
		}
	}
}
