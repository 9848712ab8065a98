using UnityEngine;

//One slice of the GameTerrain
public class TerrainSlice : MonoBehaviour
{
    public Terrain terrain;
}
