/*
 * Fulfils its objective once the number of tree-plant events seen while enabled reaches amount.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectivePlantTrees : MonoBehaviour 
{
	public MissionObjectiveProxy mop;
	private VR_GameSystem gs;

	public int amount;

	private int currentPlantedAmount = 0;

	public void OnEnable()
	{
		if (gs == null) 
		{
			gs = VR_GameSystem.Inst;
		}

		gs.Events.OnGameTreePlant.AddListener(OnTreePlant);
	}

	public void OnDisable()
	{
		if (gs != null)
		{
			gs.Events.OnGameTreePlant.RemoveListener (OnTreePlant);
		}
	}

	public void OnTreePlant(GameTree tree)
	{
		currentPlantedAmount += 1;

		if (currentPlantedAmount >= amount) 
		{
			mop.objective.Fulfilled = true;
		}
	}
}
