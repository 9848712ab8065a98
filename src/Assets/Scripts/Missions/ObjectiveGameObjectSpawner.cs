/*
 * On every enable, spawns one copy of the prefab at each configured place under the current level
 * and reports each copy through OnObjectSpawn.
 */
using UnityEngine;
using UnityEngine.Events;
using VR.Events;

public class ObjectiveGameObjectSpawner : MonoBehaviour 
{
	public GameObject objectPrefab;

	public GameObjectEvent OnObjectSpawn;

	[System.Serializable]
	public class Place
	{
		public Vector3 pos;
		public Vector3 rot;
	}

	public Place[] places;

	void OnEnable()
	{
		Transform parentLvl = VR_GameSystem.Inst.levelLoader.CurrentLevel.transform;

		for (int i = 0; i < places.Length; i++) 
		{
			GameObject go =  Instantiate(objectPrefab, places [i].pos, Quaternion.Euler(places[i].rot));
			// Assigning parent keeps the world position and rotation given to Instantiate.
			go.transform.parent = parentLvl;
			OnObjectSpawn.SafeInvoke(go);
		}
	}

}
