using UnityEngine;

//0 PLANT
//1 HARVEST
//2 VEHICLE ENTER
public class CattleEventInfo : MonoBehaviour
{
	/// <summary>
	/// Values are implicit and follow the 0..2 list above; inserting a member shifts the later
	/// numbers.
	/// </summary>
	public enum CattleEventType
	{
		TET_PLANT,
		TET_HAVERST,
		TET_VEHICE_ENTER
	};

	//Type of cattle event
	public CattleEventType type;

	//The area that got updated in this event
	public CattleArea area;

	//The cattle that was used in the plant process
	public GameCattle cattle;
}
