using UnityEngine;

//The terrain of a level, made of slices
public class GameTerrain : MonoBehaviour
{
    public TerrainSlice[] terrainSlices;
}
