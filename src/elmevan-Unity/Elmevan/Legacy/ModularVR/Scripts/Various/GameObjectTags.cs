/*
 * Tag strings compared with GameObject tags; the values, not the field names, must match the
 * project's tags.
 */
using UnityEngine;

public class GameObjectTags : MonoBehaviour {

	public GameObjectTags()
	{

	}

	public static string Player = "Player";
	public static string Dynamic = "Dynamic";
	public static string VehicleTrailer = "Trailer Hook";
	public static string FarmField = "FarmField";
}
