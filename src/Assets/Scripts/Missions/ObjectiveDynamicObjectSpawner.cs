/*
 * Each time it is enabled, creates one copy of the prefab at every configured place, parents it
 * under the current level's transform, and reports each copy through OnObjectSpawn.
 */
using UnityEngine;
using VR.Events;

public class ObjectiveDynamicObjectSpawner : MonoBehaviour
{
    [System.Serializable]
    public class Place
    {
        public Vector3 pos;
        /// <summary>
        /// Euler angles in degrees, turned into a rotation with Quaternion.Euler.
        /// </summary>
        public Vector3 rot;
    }
#pragma warning disable
    /*  Variable: objectPrefab
        Dynamic object prefab.
    */
    public DynamicObject objectPrefab;

    /*  Variable: OnObjectSpawn
	    Object spawn event.
    */
    public DynamicObjectEvent OnObjectSpawn;

    /*  Variable: places
	    Spawn places.
    */
    public Place[] places;
#pragma warning restore

    /// <summary>
    /// Each enable spawns another full set; copies from earlier enables are left in place.
    /// </summary>
    void OnEnable()
    {
        Transform cl = VR_GameSystem.Inst.levelLoader.CurrentLevel.transform;
        for (int i = 0; i < places.Length; i++)
        {
            DynamicObject obj = Instantiate(objectPrefab, places[i].pos, Quaternion.Euler(places[i].rot));
            // Setting parent keeps the world position and rotation given to Instantiate.
            obj.gameObject.transform.parent = cl;

            if(OnObjectSpawn != null)
            {
                OnObjectSpawn.Invoke(obj);
            }
        }
    }
}
