using UnityEngine;

//Holds the game's terrain
public class TerrainContents : MonoBehaviour
{
}
