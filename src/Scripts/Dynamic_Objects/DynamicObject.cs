using UnityEngine;
using System.Linq;
using VR.Events;

public class DynamicObject : MonoBehaviour
{
	//Types of dynamic objects
	//UNKOWN  0 -> unkown   (default)
	//APLCRT  1 -> appless  (object type 1)
	//FRTSCK  2 -> fertier  (object type 2)
	//SEDLNG  3 -> Seedling (object type 3)
	//WHTHAY  4 -> Wheathay (object type 4)
	//WHTSDS  5 -> Wheatseeds -> The seeds we get from wheat (object type 5)
	//FLOUR   6 -> Flour
	//COW     7 -> Cow
	//REPELT  8 -> Repelent
	//MILK    9 -> Milk
	//WATER	  10-> Water
	//ACOW	  11-> Adult Cow
	//OIL     12-> Oil
	//FOODDR  13-> Mix of oil and flour
	public enum DynamicObjectType 
	{
		/// <summary>
		/// Values are explicit because Unity stores enum fields as numbers; renumbering changes the
		/// type of existing objects.
		/// </summary>
		DOT_UNKNOWN 		= 0,
		DOT_APPLE_CRATE 	= 1,
		DOT_FERTILIZER_SACK = 2,
		DOT_SEEDLING 		= 3, 
		DOT_WHEAT_HAY 		= 4,
		DOT_WHEAT_SEEDS		= 5,
		DOT_FLOUR			= 6,
		DOT_COW				= 7,
		DOT_BUG_REPELLENT	= 8,
		DOT_MILK			= 9,
		DOT_WATER			= 10, 
		DOT_ADULT_COW		= 11,
		DOT_OIL 			= 12,
		DOT_FODDER			= 13
	};

	//The type of dynamic object
	public DynamicObjectType type;

	//Pickup logic
	public ObjectForPickup ofp;

	//The sprite of the object
	public Sprite itemSprite; 

	//Sprite color
	public Color itemSpriteColor = new Color(1, 1, 1);
}
