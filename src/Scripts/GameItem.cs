/*
 * A serializable record pairing an item name and dynamic-object prefab with an unlock flag.
 */
using UnityEngine;

[System.Serializable]
public class GameItem 
{
	public string itemName;

	public DynamicObject itemPrefab;

	public bool isUnlocked;
}
