/*
 * Declares concrete serializable UnityEvent subclasses, each fixing the generic arguments, so
 * Unity can store event fields of these types and listeners receive typed payloads. None of the
 * classes adds members. Some share a payload type but stay distinct types, so their fields aren't
 * interchangeable.
 */
using UnityEngine;
using VR;
using UnityEngine.Events;

namespace VR.Events{
	[System.Serializable]
	public class FloatEvent:UnityEvent<float>{

	}

	[System.Serializable]
	public class QualityEvent:UnityEvent<int>{

	}

	[System.Serializable]
	public class AttachmentEvent:UnityEvent<AttachmentEventInfo>{

	}

	[System.Serializable]
	public class VehicleEvent:UnityEvent<Vehicle>{

	}

	[System.Serializable]
	public class GarageSpawnAreaEvent:UnityEvent<VehicleGarageSpawnAreaEventInfo>{

	}


	[System.Serializable]
	public class ObjectEvent:UnityEvent<ObjectEventInfo>{

	}

	/// <summary>
	/// Same int payload as QualityEvent, but a separate type.
	/// </summary>
	[System.Serializable]
	public class CashEvent:UnityEvent<int>{

	}

    /// <summary>
    /// Same float payload as FloatEvent, but a separate type.
    /// </summary>
    [System.Serializable]
    public class FuelEvent : UnityEvent<float> { }

	[System.Serializable]
	public class MissionEvent:UnityEvent<Mission>{

	}

	[System.Serializable]
	public class GameObjectEvent:UnityEvent<GameObject>{

	}
	[System.Serializable]
	public class DynamicObjectEvent:UnityEvent<DynamicObject>{

	}
	[System.Serializable]
	public class CameraEvent:UnityEvent<Camera>{
		
	}
	[System.Serializable]
	public class FarmFieldEvent:UnityEvent<FarmField>{

	}
	[System.Serializable]
	public class TerrainEvent:UnityEvent<GameTerrain>{

	}

	[System.Serializable]
	public class TreeAreaEvent:UnityEvent<TreeArea>{

	}

	[System.Serializable]
	public class GameTreeEvent:UnityEvent<GameTree>{

	}

	[System.Serializable]
	public class CattleAreaEvent:UnityEvent<CattleArea>{

	}

	[System.Serializable]
	public class GameCattleEvent:UnityEvent<GameCattle>{

	}

	[System.Serializable]
	public class VehicleGoodsUserEvent:UnityEvent<VehicleGoodsUser>{

	}

	[System.Serializable]
	public class VehicleGoodsTargetEvent:UnityEvent<VehicleGoodsTarget>{

	}

	/// <summary>
	/// Each listener receives two arguments, a goods user and then a goods target.
	/// </summary>
	[System.Serializable]
	public class VehicleGoodsUserTargetEvent:UnityEvent<VehicleGoodsUser,VehicleGoodsTarget>{

	}
}
