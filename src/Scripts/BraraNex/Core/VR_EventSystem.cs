using UnityEngine;
using VR;
using VR.Events;

/// <summary>
/// Holds the game's shared UnityEvents. HideInInspector only hides these public fields from the
/// Inspector; Unity still serializes them.
/// </summary>
public class VR_EventSystem:MonoBehaviour{

	/// <summary>
	/// Carries the new quality level as an int, so raise it with SafeInvokeS. SafeInvoke&lt;T&gt;
	/// needs a class argument.
	/// </summary>
	[HideInInspector]
	public  QualityEvent OnQualityLevelChange;

	/// <summary>
	/// Attachment event: it is called when a component is attached.
	/// Attachment event: it is called when a component is detached.
	/// </summary>
	[HideInInspector]
	public  AttachmentEvent OnVehicleAttach, OnVehicleDetach;

	/// <summary>
	/// Vehicle event: called when the player is assigned to a different vehicle.
	/// Vehicle event: called when a vehicle spawns (instantiated)
	/// Vehicle event: called when a vehicle in the level is destroyed (Destroy()) 
	/// </summary>
	[HideInInspector]
	public VehicleEvent OnPlayerVehicleChange, OnVehicleSpawn, OnVehicleDespawn;

	/// <summary>
	/// Vehicle garage spawn area events:  triggered when the player vehicle enters and leaves its assigned garage
	/// </summary>
	[HideInInspector]
	public GarageSpawnAreaEvent OnVehicleEnterGarageArea, OnVehicleLeaveGarageArea;

	/// <summary>
	/// Object event: called when an objetc is loaded into the game engine.  Via LoadObject method
	/// Object event: called when an objetc is unloaded from the game engine.
	/// Object event: called when an object is used by the player. (e.g.  seeds, fertilizer)
	/// </summary>
	[HideInInspector]
	public ObjectEvent OnObjectLoad;

	/// <summary>
	/// The summary above lists its entries in field order: Load, Unload, Use.
	/// </summary>
	[HideInInspector]
	public ObjectEvent OnObjectUnload;

	[HideInInspector]
	public ObjectEvent OnObjectUse;

	/// <summary>
	/// Dynamic object event: called when an object is sold. Usable with DynamicObjectVendingMachines.cs
	/// Dynamic object event: called when an object is purchased.  Usable with DynamicObjectVendingMachines.cs
	/// Dynamic object event: called when a havest object is produced. Usable with HaversterUnits.cs
	/// </summary>
	[HideInInspector]
	public DynamicObjectEvent OnObjectSell;
	/// <summary>
	/// Sell, Purchase and Haversted follow the summary's three entries in order.
	/// </summary>
	[HideInInspector]
	public DynamicObjectEvent OnObjectPurchase;
	[HideInInspector]
	public DynamicObjectEvent OnObjectHaversted;

	/// <summary>
	/// Terrain event: called when the player successfully terrain changes (e.g.  Ground Flatten tools)
	/// Terrain event: called when the player successfully terrain changes (e.g.  Ground offset tools)
	/// </summary>
	[HideInInspector]
	public  TerrainEvent OnTerrainChange;

	/// <summary>
	/// Farm field event: called when the first time the player enters the farm field area
	/// Farm field event: called when the player leaves the farm field area
	/// 
	/// Farm field event: called when GameFarmField.Plow() is called
	/// Farm field event: called when GameFarmField.Fertilize() is called
	/// Farm field event: called when GameFarmField.Water() is called
	/// Farm field event: called when GameFarmField.Bug() is called
	/// Farm field event: called when GameFarmField.GrowCrop() is called
	/// Farm field event: called when GameFarmField.HarvestCrop() is called
	/// </summary>
	[HideInInspector]
	public  FarmFieldEvent OnPlayerEnterFarm;
	[HideInInspector]
	public  FarmFieldEvent OnPlayerLeaveFarm;
	[HideInInspector]
	public  FarmFieldEvent OnFarmFieldPlow;
	[HideInInspector]
	public  FarmFieldEvent OnFarmFieldFertilize;
	[HideInInspector]
	public  FarmFieldEvent OnFarmFieldWater;
	[HideInInspector]
	public  FarmFieldEvent OnFarmFieldBug;
	/// <summary>
	/// Matches the GrowCrop entry in the summary's order.
	/// </summary>
	[HideInInspector]
	public  FarmFieldEvent OnFarmFieldCrops;
	/// <summary>
	/// Matches the HarvestCrop entry in the summary's order.
	/// </summary>
	[HideInInspector]
	public  FarmFieldEvent OnFarmFieldCollectCrops;

	/// <summary>
	/// Cattle field event: called when the first time the player enters the cattle field area
	/// Cattle field event: called when the player leaves the cattle field area
	/// Cattle field event: called when GameCattle.Place() is called
	/// Cattle field event: called when GameCattle.Food() is called
	/// Cattle field event: called when GameCattle.Water() is called
	/// Cattle field event: called when GameCattle.CollectMilk() is called
	/// Cattle field event: called when GameCattle.CollectManure() is called
	/// Cattle field event: called when GameCattle.CollectAdult() is called
	/// </summary>
	[HideInInspector]
	public  CattleAreaEvent OnPlayerEnterCattleArea;
	[HideInInspector]
	public  CattleAreaEvent OnPlayerLeaveCattleArea;
	[HideInInspector]
	public  GameCattleEvent OnGameCattlePlace;
	[HideInInspector]
	public  GameCattleEvent OnGameCattleFood;
	[HideInInspector]
	public  GameCattleEvent OnGameCattleWater;
	[HideInInspector]
	public  GameCattleEvent OnGameCattleCollectMilk;
	/// <summary>
	/// Matches the CollectManure entry in the summary's order.
	/// </summary>
	[HideInInspector]
	public  GameCattleEvent OnGameCattleCollectFertilizer;
	[HideInInspector]
	public  GameCattleEvent OnGameCattleCollectAdult;

	/// <summary>
	/// Tree area event: called when the first time the player enters the tree area
	/// Tree area event: called when the player leaves the tree area
	/// Tree area event: called when GameTree.Plant() is called
	/// Tree area event: called when GameTree.Fertilize() is called
	/// Tree area event: called when GameTree.Water() is called
	/// Tree area event: called when GameTree.Bug() is called
	/// Tree area event: called when GameTree.CollectFruit() is called
	/// </summary>
	[HideInInspector]
	public  TreeAreaEvent OnPlayerEnterTreeArea;
	[HideInInspector]
	public  TreeAreaEvent OnPlayerLeaveTreeArea;
	[HideInInspector]
	public  GameTreeEvent OnGameTreePlant;
	[HideInInspector]
	public  GameTreeEvent OnGameTreeFertilize;
	[HideInInspector]
	public  GameTreeEvent OnGameTreeWater;
	[HideInInspector]
	public  GameTreeEvent OnGameTreeBug;
	[HideInInspector]
	public  GameTreeEvent OnGameTreeCollectFruit;

    /// <summary>
    /// Plain UnityEvents with no argument. Raise them with the parameterless SafeInvoke.
    /// </summary>
    [HideInInspector]
    public UnityEngine.Events.UnityEvent OnAdsShow, OnAdsHide;

    /// <summary>
    /// Cash is passed as an int, so like the quality event it is raised with SafeInvokeS.
    /// </summary>
    [HideInInspector]
	public  CashEvent OnCashChange;

    /// <summary>
    /// Passes a float, so it is raised with SafeInvokeS.
    /// </summary>
    [HideInInspector]
    public FuelEvent OnFuelChange;

    /// <summary>
    /// Mission event: called when a mission attempts to start
    /// Mission event: called when a mission attempts to end (success end or non success ending)
    /// </summary>
    [HideInInspector]
	public  MissionEvent OnMissionStart, OnMissionEnd;

	/// <summary>
	/// Camera event: called when the game's main camera was changed.  Either by dynamic assignment or by external calls.
	/// </summary>
	[HideInInspector]
	public  CameraEvent OnMainCameraChange;

}
