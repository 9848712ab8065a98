using UnityEngine;

//Holds references to all content managers of the game
public class GameContents : MonoBehaviour
{
	/// <summary>
	/// Holds references only, with no logic; each field is set in the scene.
	/// </summary>
	public ShedStorage shed;

	public ShopCenter store;

	public VehicleContents vehicles;

	public TerrainContents terrain;

	public TreeContents treeContents;

	public CattleContents cattleContents;

	public ItemContents itemContents;
}
