/*
 * Inspector trigger that runs TestTerrain with terrainID on the terrain slice at index ID.
 */
using UnityEngine;

public class TerrainSliceTester : MonoBehaviour
{
    public bool test;
    public int ID;
    public int terrainID;

    void Update()
    {
        if (test)
        {
            VR_GameSystem.Inst.GC.terrain.terrain.terrainSlices[ID].TestTerrain(terrainID);
            // Clearing the flag makes the test run once per tick of the checkbox rather than every
            // frame.
            test = false;
        }
    }
}
