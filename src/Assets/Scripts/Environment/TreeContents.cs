/*
 * Holds the scene-wide tree settings: prefabs, planting sound and particles, the status UI prefab,
 * and the simulationSpeed that sets how often GameTree ticks. TreeArea instances add and remove
 * themselves from treeAreas as they are enabled and disabled.
 */
using UnityEngine;

public class TreeContents : MonoBehaviour
{
    public GameTree[] treePrefabs;
    public TreeArea[] treeAreas;

    public AudioClip treePlantSound;
    public GameObject treePlantParticlePrefab;

    public GameTreeStatusUI treeStatusUIPrefab;

    public float simulationSpeed = 1f;

    /// <summary>
    /// Returns the first registered area whose PlayerInArea flag is set, or null when the player is
    /// in none.
    /// </summary>
    public TreeArea GetTreeAreaContainingPlayer()
    {
        foreach(TreeArea treeArea in treeAreas)
        {
            if (treeArea.PlayerInArea)
            {
                return treeArea;
            }
        }
        return null;
    }
    
    public void OnEnable()
    {
        // Replaces a null list with an empty array so the add, remove and search code always has
        // an array to work on.
        if(treeAreas == null)
        {
            treeAreas = new TreeArea[0];
        }
    }



    public void PlantTree(Vector3 position, int ID)
    {

    }
    public void PlantTree(Transform target, int ID)
    {

    }

    public void AddArea(TreeArea area)
    {
        treeAreas = treeAreas.PushSlot(area);
    }
    public void RemoveArea(TreeArea area)
    {
        treeAreas = treeAreas.Remove(area);
    }
}
