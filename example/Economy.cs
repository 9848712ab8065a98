// The goods and the places that trade them: the items' prefabs, the shop, the shed, the mill, the petrol
// station, the loose objects near the trailer, and their panels.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Every prefab built by BuildItems, one per type except DOT_UNKNOWN. LooseItem,
		/// BuildShedSlots and BuildEconomyGui read it with the indexer, so BuildItems must run
		/// before them; a type with no entry throws KeyNotFoundException.
		/// </summary>
		static readonly Dictionary<DynamicObject.DynamicObjectType, DynamicObject> items = new Dictionary<DynamicObject.DynamicObjectType, DynamicObject>();

		// The prefab of each item the game trades, and the UI that loads a loose one onto the trailer.
		static void BuildItems()
		{
			// Starting empty means a repeated call keeps only what this call writes; with a fixed
			// enum the indexer below would overwrite the same keys anyway.
			items.Clear();
			// One loader UI is built under the prefabs and shared: every item prefab points to it,
			// and through LooseItem so does every loose copy.
			GameObject loaderUi = Ui("LoadUI", prefabs.transform);
			ObjectSlotLoader loader = Add<ObjectSlotLoader>(loaderUi);
			Button("Load", loaderUi.transform, "Load", loader.Load);
			// When the loader fires onHide, the DestroyObject of the ObjectDestroyer added to the
			// same object runs.
			loader.onHide.AddListener(Add<ObjectDestroyer>(loaderUi).DestroyObject);

			var gameItems = new List<GameItem>();
			// Enum.GetValues yields the values sorted by value, so gameItems follows that order
			// rather than the order of declaration.
			foreach (DynamicObject.DynamicObjectType type in System.Enum.GetValues(typeof(DynamicObject.DynamicObjectType)))
			{
				if (type == DynamicObject.DynamicObjectType.DOT_UNKNOWN) continue;
				// The prefab name comes from the enum name in four steps: drop the first four
				// characters, lower-case the rest, capitalise each underscore-separated word, then
				// remove the underscores. DOT_APPLE_CRATE gives APPLE_CRATE, then apple_crate,
				// then Apple_Crate, then AppleCrate. A name shorter than four characters would
				// make Substring throw.
				string name = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(type.ToString().Substring(4).ToLowerInvariant()).Replace("_", "");
				// The prefab sits under prefabs at the origin, and the same name picks its sprite
				// inside Item.
				DynamicObject item = Item(name, prefabs.transform, Vector3.zero, type);
				item.ofp.loaderUIPrefab = loader;
				items[type] = item;
				// Every traded type is offered unlocked from the start.
				gameItems.Add(new GameItem { itemName = name, itemPrefab = item, isUnlocked = true });
			}
			// The array replaces the game's item list as a whole.
			gs.GC.itemContents.gameItems = gameItems.ToArray();
		}

		/// <summary>
		/// Builds the object with its DynamicObject and ObjectForPickup and links them both ways:
		/// ofp.owner points at the item and item.ofp at the pickup. The loader UI is left for the
		/// caller to set.
		/// </summary>
		static DynamicObject Item(string name, Transform parent, Vector3 position, DynamicObject.DynamicObjectType type)
		{
			GameObject go = Obj(name, parent, position);
			go.tag = GameObjectTags.Dynamic;
			go.layer = 18;
			DynamicObject item = Add<DynamicObject>(go);
			item.type = type;
			item.itemSprite = Sprite(name);
			ObjectForPickup ofp = Add<ObjectForPickup>(go);
			ofp.owner = item;
			ofp.body = Body(go, Vector3.one, false);
			// The pickup uses the first Collider found on the object once Body has run.
			ofp.colliders = new Collider[] { go.GetComponent<Collider>() };
			// Loading the object onto a carrier hides its loader UI through the onLoad event.
			ofp.onLoad.AddListener(ofp.HideUI);
			item.ofp = ofp;
			return item;
		}

		/// <summary>
		/// A copy placed in the level at a world position rather than under prefabs. It reuses the
		/// loader UI of the prefab of the same type, so BuildItems must have filled items first or
		/// the lookup throws.
		/// </summary>
		static DynamicObject LooseItem(string name, Vector3 position, DynamicObject.DynamicObjectType type)
		{
			DynamicObject item = Item(name, level.transform, position, type);
			item.ofp.loaderUIPrefab = items[type].ofp.loaderUIPrefab;
			return item;
		}

		// The shed's slots: one per stored type, water unlimited.
		static void BuildShedSlots()
		{
			// Ten stored types. Slot i holds stored[i], and BuildEconomyGui builds one ShedSlotUI
			// per slot with slotID i, so this order fixes the order of the shed's rows.
			var stored = new[]
			{
				DynamicObject.DynamicObjectType.DOT_APPLE_CRATE, DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK,
				DynamicObject.DynamicObjectType.DOT_SEEDLING, DynamicObject.DynamicObjectType.DOT_WHEAT_HAY,
				DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, DynamicObject.DynamicObjectType.DOT_FLOUR,
				DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT, DynamicObject.DynamicObjectType.DOT_MILK,
				DynamicObject.DynamicObjectType.DOT_WATER, DynamicObject.DynamicObjectType.DOT_FODDER,
			};
			var slots = new ShedSlot[stored.Length];
			for (int i = 0; i < stored.Length; i++)
			{
				// Each slot caps at 5 pieces, and only the water slot is marked unlimited.
				// indexPrzedmiotu takes the numeric value of the type, not its position in this
				// array.
				slots[i] = new ShedSlot
				{
					objectPrefab = items[stored[i]],
					max = 5,
					unit = "pcs",
					isUnlimited = stored[i] == DynamicObject.DynamicObjectType.DOT_WATER,
					languageSystem = languages,
					indexPrzedmiotu = (int)stored[i],
				};
			}
			// BuildEconomyGui reads slots.Length, so this must run before it.
			gs.GC.shed.slots = slots;
		}

		// The box trailer carries the solid goods; the loader beside it offers loose objects.
		static readonly DynamicObject.DynamicObjectType[] solidGoods =
		{
			DynamicObject.DynamicObjectType.DOT_APPLE_CRATE, DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK,
			DynamicObject.DynamicObjectType.DOT_SEEDLING, DynamicObject.DynamicObjectType.DOT_WHEAT_HAY,
			DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, DynamicObject.DynamicObjectType.DOT_FLOUR,
			DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT, DynamicObject.DynamicObjectType.DOT_MILK,
			DynamicObject.DynamicObjectType.DOT_FODDER,
		};

		/// <summary>
		/// Places the four trade points in a row along x = -40, twenty units apart on z (0, 20, 40,
		/// 60). Each is a trigger box made by Trigger, and only the shop and the shed get a minimap
		/// icon. It then gives the passed trailer its loader and drops two loose goods beside it.
		/// </summary>
		static void BuildLevelEconomy(VehicleTrailer trailer)
		{
			GameObject shop = Trigger("Shop", new Vector3(-40, 0, 0));
			Add<ShopCenter>(shop);
			Add<ShopCenterTrigger>(shop);
			Add<MinimapStaticIcon>(shop).iconPrefab = mapIconPrefab;
			GameObject shed = Trigger("Shed", new Vector3(-40, 0, 20));
			Add<ShedStorageTrigger>(shed);
			Add<MinimapStaticIcon>(shed).iconPrefab = mapIconPrefab;
			Add<MillTrigger>(Trigger("Mill", new Vector3(-40, 0, 40)));
			Add<PetrolStationTrigger>(Trigger("PetrolStation", new Vector3(-40, 0, 60)));

			// The loader is a child of the trailer, so its trigger moves with it, and it hands
			// loose objects to that trailer's objectCarrier.
			GameObject loader = Obj("Loader", trailer.transform);
			Add<BoxCollider>(loader).isTrigger = true;
			Add<TriggerObjectLoader>(loader).carrier = trailer.objectCarrier;
			// With the box trailer at (0, 0, -6), the apple crate lies 3 units to its side at the
			// same z, and the fertilizer sack lies 2 units further back.
			LooseItem("AppleCrate", new Vector3(3, 0, -6), DynamicObject.DynamicObjectType.DOT_APPLE_CRATE);
			LooseItem("FertilizerSack", new Vector3(3, 0, -8), DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK);
		}

		/// <summary>
		/// Builds a trigger box under the level at a position. BuildField later reaches this
		/// BoxCollider with GetComponent to resize it, so the first BoxCollider on the object must
		/// be this one.
		/// </summary>
		static GameObject Trigger(string name, Vector3 position)
		{
			GameObject go = Obj(name, level.transform, position);
			Add<BoxCollider>(go).isTrigger = true;
			return go;
		}

		// The shop, shed, mill and petrol station panels, opened by their buttons.
		static void BuildEconomyGui()
		{
			// The open button must already exist on gs.Gui; BuildGameGui creates it before calling
			// this.
			GameObject shop = Panel("ShopPanel", gs.Gui.ShopButton);
			ShopPanel shopPanel = Add<ShopPanel>(shop);
			shopPanel.languageSystem = languages;
			Text cargo = Label("Cargo", shop.transform);
			// One cargo label is shared by the shop panel and every item row.
			Set(shopPanel, "trailerText", cargo);
			var shopItems = new List<ShopItemPanel>();
			// Each tuple is (type, purchase cost, sell cost): an apple crate costs 100 to buy and
			// brings 80 when sold. DOT_COW is sold here although it has no shed slot; its prefab
			// exists because BuildItems builds one for every type.
			foreach (var entry in new[] { (DynamicObject.DynamicObjectType.DOT_APPLE_CRATE, 100, 80), (DynamicObject.DynamicObjectType.DOT_FERTILIZER_SACK, 50, 20),
				(DynamicObject.DynamicObjectType.DOT_SEEDLING, 80, 30), (DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, 40, 20),
				(DynamicObject.DynamicObjectType.DOT_BUG_REPELLENT, 60, 20), (DynamicObject.DynamicObjectType.DOT_FLOUR, 90, 70),
				(DynamicObject.DynamicObjectType.DOT_FODDER, 30, 10), (DynamicObject.DynamicObjectType.DOT_COW, 1000, 800) })
			{
				// Each row is named after its prefab, for example AppleCrate.
				ShopItemPanel item = Add<ShopItemPanel>(Ui(items[entry.Item1].name, shop.transform));
				item.objectType = entry.Item1;
				item.objectPrefab = items[entry.Item1];
				item.purchaseCostPerUnit = entry.Item2;
				item.sellCostPerUnit = entry.Item3;
				item.trailerText = cargo;
				item.purchaseButton = Button("Buy", item.transform, "Buy", item.Purchase);
				item.sellButton = Button("Sell", item.transform, "Sell", item.Sell);
				item.purchaseCostText = Label("BuyCost", item.transform);
				item.sellCostText = Label("SellCost", item.transform);
				shopItems.Add(item);
			}
			// The rows keep the tuple order.
			Set(shopPanel, "shopItems", shopItems.ToArray());

			GameObject shed = Panel("ShedPanel", gs.Gui.ShedButton);
			ShedPanel shedPanel = Add<ShedPanel>(shed);
			shedPanel.languageSystem = languages;
			shedPanel.storeButton = Button("Store", shed.transform, "Store all", shedPanel.StoreAll);
			shedPanel.vehicleContentsText = Label("Contents", shed.transform);
			shedPanel.vehicleSwapButton = Button("Swap", shed.transform, null);
			shedPanel.swapText = Label("Text", shedPanel.vehicleSwapButton.transform);
			// One row per shed slot, with slotID i matching gs.GC.shed.slots[i], so BuildShedSlots
			// must have run.
			for (int i = 0; i < gs.GC.shed.slots.Length; i++)
			{
				ShedSlotUI slot = Add<ShedSlotUI>(Ui("Slot" + i, shed.transform));
				slot.amountText = Label("Amount", slot.transform);
				slot.nameText = Label("Name", slot.transform);
				Set(slot, "slotID", i);
				Button("Withdraw", slot.transform, "Withdraw", slot.Withdraw);
			}

			GameObject mill = Panel("MillPanel", gs.Gui.MillButton);
			MillPanel millPanel = Add<MillPanel>(mill);
			millPanel.languageSystem = languages;
			millPanel.millButton = Button("Mill", mill.transform, "Mill");
			millPanel.costText = Label("Cost", mill.transform);
			millPanel.millCostPerUnit = 10;
			millPanel.millSound = Clip("Mill");
			millPanel.notEnoughCashSound = Clip("NotEnoughCash");

			GameObject petrol = Panel("PetrolStationPanel", gs.Gui.PetrolButton);
			PetrolStationPanel petrolPanel = Add<PetrolStationPanel>(petrol);
			petrolPanel.languageSystem = languages;
			petrolPanel.refuelButton = Button("Refuel", petrol.transform, "Refuel");
			petrolPanel.costText = Label("Cost", petrol.transform);
			petrolPanel.refuelCostPerUnit = 2;
			petrolPanel.refuelSound = Clip("Refuel");
			petrolPanel.notEnoughCashSound = Clip("NotEnoughCash");
		}

		// A panel of the game GUI that its button opens and its close button hides.
		static GameObject Panel(string name, GameObject openButton)
		{
			GameObject panel = Inactive(Ui(name, gameGui.transform));
			openButton.GetComponent<Button>().onClick.AddListener(() => panel.SetActive(true));
			Button("Close", panel.transform, "Close", () => panel.SetActive(false));
			return panel;
		}
	}
}
