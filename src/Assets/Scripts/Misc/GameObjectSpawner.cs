/*
 * Instantiates prefab at the position and rotation of target, or at this object's own when target
 * is unset. The spawned object is parented under the current level; a missing prefab only logs a
 * warning.
 */
using UnityEngine;

public class GameObjectSpawner : MonoBehaviour
{

    public GameObject target;
    public GameObject prefab;

    public void Spawn()
    {
        if(prefab == null)
        {
            Debug.LogWarning("[GameObjectSpawner] : Tried to spawn a null prefab!");
            return;
        }

        GameObject spawnedObject;

        if(target != null)
        {
            spawnedObject = Instantiate(prefab, target.transform.position, target.transform.rotation);
        }
        else
        {
            spawnedObject = Instantiate(prefab, transform.position, transform.rotation);
        }

        spawnedObject.transform.parent = VR_GameSystem.Inst.levelLoader.CurrentLevel.transform;
    }
}
