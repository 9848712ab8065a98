using UnityEngine;

//Holds a list of all available items in the game
public class ItemContents : MonoBehaviour 
{
	/// <summary>
	/// Filled in the Inspector; each GameItem is edited inline.
	/// </summary>
	public GameItem[] gameItems;
}
