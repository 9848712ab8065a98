/*
 * Counts tree events of one chosen kind and fulfils the mission objective when the count reaches
 * amount. OnEnable hooks the handler for the selected type onto the matching game-system event,
 * and OnDisable unhooks it. All handlers share one counter, which persists across re-enables.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveGameTree : MonoBehaviour 
{
	public MissionObjectiveProxy mop;
	private VR_GameSystem gs;

	public enum ObjectivePlantTreesType
	{
		OPTT_PLANT = 0,
		OPTT_COLLECT_FRUIT,
		OPTT_ENTER_TREE_AREA,
		OPTT_TREE_FERTILIZE,
        OPTT_TREE_WATER,
    }

	public ObjectivePlantTreesType type;
	public int amount;
	private int currentAmount;

	public void OnEnable()
	{
		if (gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		// Each type maps to exactly one event; planting and fruit collection share the OnGameTree
		// handler.
		if (type == ObjectivePlantTreesType.OPTT_COLLECT_FRUIT)
		{
			gs.Events.OnGameTreeCollectFruit.AddListener(OnGameTree);
		}

		if (type == ObjectivePlantTreesType.OPTT_PLANT)
		{
			gs.Events.OnGameTreePlant.AddListener(OnGameTree);
		}

		if (type == ObjectivePlantTreesType.OPTT_ENTER_TREE_AREA)
		{
			gs.Events.OnPlayerEnterTreeArea.AddListener(OnPlayerEnterTreeArea);
		}

		if (type == ObjectivePlantTreesType.OPTT_TREE_FERTILIZE) 
		{
			gs.Events.OnGameTreeFertilize.AddListener(OnGameTreeFertilize);
		}

        if (type == ObjectivePlantTreesType.OPTT_TREE_WATER)
        {
            gs.Events.OnGameTreeWater.AddListener(OnGameTreeWater);
        }
    }

	public void OnDisable()
	{
		// Skips unsubscribing when OnEnable never assigned gs.
		if (gs != null)
		{
			if (type == ObjectivePlantTreesType.OPTT_COLLECT_FRUIT)
			{
				gs.Events.OnGameTreeCollectFruit.RemoveListener(OnGameTree);
			}

			if (type == ObjectivePlantTreesType.OPTT_PLANT)
			{
				gs.Events.OnGameTreePlant.RemoveListener(OnGameTree);
			}

			if (type == ObjectivePlantTreesType.OPTT_ENTER_TREE_AREA)
			{
				gs.Events.OnPlayerEnterTreeArea.RemoveListener (OnPlayerEnterTreeArea);
			}

			if (type == ObjectivePlantTreesType.OPTT_TREE_FERTILIZE) 
			{
				gs.Events.OnGameTreeFertilize.RemoveListener (OnGameTreeFertilize);
			}

            if (type == ObjectivePlantTreesType.OPTT_TREE_WATER)
            {
                gs.Events.OnGameTreeWater.RemoveListener(OnGameTreeWater);
            }
        }
	}

	public void OnPlayerEnterTreeArea(TreeArea area)
	{
		currentAmount += 1;

		if (currentAmount >= amount)
		{
			mop.objective.Fulfilled = true;
		}
	}

	public void OnGameTree(GameTree tree)
	{
		currentAmount += 1;

		if (currentAmount >= amount)
		{
			mop.objective.Fulfilled = true;
		}
	}

	/// <summary>
	/// Same counting rule as the other handlers: with amount 3, the third fertilize event fulfils
	/// the objective.
	/// </summary>
	public void OnGameTreeFertilize(GameTree tree)
	{
		currentAmount += 1;

		if (currentAmount >= amount)
		{
			mop.objective.Fulfilled = true;
		}
	}

    public void OnGameTreeWater(GameTree tree)
    {
        currentAmount += 1;

        if (currentAmount >= amount)
        {
            mop.objective.Fulfilled = true;
        }
    }
}
