using UnityEngine;
using UnityEngine.Events;
using VR.Events;

public class CattleSpot : MonoBehaviour
{
	/// <summary>
	/// One style is shared by all spots, and each ShowGizmo call overwrites its colour.
	/// </summary>
	static GUIStyle labelStyle = new GUIStyle();

	//A unique id of the spot
	[HideInInspector]
	public int id = -1; 

	//A reference to the cattle that has been placed here previously
	[HideInInspector]
	private GameCattle cattle;
	public GameCattle Cattle 
	{
		get { return cattle; }
		// Assigning null only clears the reference. A non-null value needs owner set, since the
		// event is raised through it.
		set 
		{
			cattle = value;

			//When the cattle is planted, give back CattleSpot reference
			if(cattle != null)
			{
				cattle.cattleSpotOwner = this;

				//Notify that the cattle has been planted
				owner.OnCattlePlace.SafeInvoke(cattle);
			}
		}
	}

	//Holds a temporary reference to which spotPlantUI checked 
	//the area ocupation of this spot and is currently either
	//hidden or active
	[HideInInspector]
	public CattleSpotPlantUI plantUI;

	//A reference to the owner of this spot
	[HideInInspector]
	public CattleArea owner;

	//Event OnCattlePlant
	public GameCattleEvent OnCattlePlant;

	//Shows the spot and sets up its label style
	public void ShowGizmo()
	{
		//Display coloured sphere transparently
		Color fillColor = new Color(1, 1, 1, 0.12f);
		Color borderColor = new Color(1, 1, 1, 0.3f);
				
		Gizmos.color = fillColor;
		
		Gizmos.DrawSphere(transform.position, 1.0f);

		Gizmos.color = borderColor;
		Gizmos.DrawWireSphere(transform.position, 1.0f);

		//Label style depends on whether the spot is owned
		labelStyle.fontStyle = FontStyle.Bold;

		// Red marks a spot that ReloadSpots has not claimed yet.
		if(owner == null)
			labelStyle.normal.textColor = Color.red;
		else
			labelStyle.normal.textColor = Color.green;
	}
}
