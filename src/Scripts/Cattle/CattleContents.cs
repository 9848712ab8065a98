using UnityEngine;
using System.Collections.Generic;

//The cattle contents contain all information required
//to manage the cattle on this map
//
//Includes:
//Cattle prefabs
//Cattle areas
//
//
//Most cattle managing objects in this class manage the cattle of the current map.
public class CattleContents : MonoBehaviour
{
	//An array of all available cattle in the game
	//Stored in this fashion: 0 = cows
	public GameCattle[] cattlePrefabs;

	//Stores all cattle areas in scene
	public CattleArea[] cattleAreas;

	//Plant cattles sound
    public AudioClip cattlePlantSound;

	//Used to create a status bar for the cattle
	public GameCattleStatusUI cattleStatusUIPrefab;

	//A factor to adjust the calculation speed
	public float simulationSpeed = 1;

	//Returns cattle area the player is in
	public CattleArea GetCattleAreaContainingPlayer()
	{
		foreach(CattleArea area in cattleAreas)
		{
			// Returns the first area flagged as holding the player, or null when the player is in
			// none.
			if(area.PlayerInArea)
				return area;
		}

		return null;
	}
		
	public void OnEnable()
	{
		// Gives AddArea an array to push into when none is set in the Inspector.
		if(cattleAreas == null)
			cattleAreas = new CattleArea[0];
	}

	//Plant cattle based off type and at a location
	public void PlantCattle(Vector3 position, int ID)
	{
	}

	//Plant cattle based off type and on transform positions
	public void PlantCattle(Transform target, int ID)
	{
	}

	public void AddArea(CattleArea area)
	{
		// The result is assigned back, so the stored array is replaced rather than edited.
		cattleAreas = cattleAreas.PushSlot(area);
	}

	public void RemoveArea(CattleArea area)
	{
		cattleAreas = cattleAreas.Remove(area);
	}
}
