/*
 * Fulfils a mission objective after a set number of cattle events of one chosen kind. OnEnable
 * subscribes a counting handler to the game-system event matching type, and OnDisable removes the
 * same one, so type must stay unchanged while enabled. Each event adds one, and the objective is
 * marked fulfilled once the count reaches amount.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveGameCattle : MonoBehaviour 
{
	public MissionObjectiveProxy mop;
	private VR_GameSystem gs;

	public enum ObjectiveGameCattleType
	{
		OPCT_PLACE = 0,
		OPCT_COLLECT_MILK,
		OPCT_COLLECT_FERTILIZER,
		OPCT_COLLECT_ADULT_CATTLE,
		OPCT_ENTER_CATTLE_AREA,
		OPCT_FOOD_CATTLE,
        OPCT_WATER_CATTLE,
	}

	public ObjectiveGameCattleType type;
	public int amount;
	/// <summary>
	/// Not reset on re-enable, so the count carries across a disable and enable.
	/// </summary>
	private int currentAmount;

	public void OnEnable()
	{
		if (gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		// The checks are separate ifs, but at most one matches because type holds a single value.
		if (type == ObjectiveGameCattleType.OPCT_COLLECT_MILK)
		{
			gs.Events.OnGameCattleCollectMilk.AddListener(OnGameCattle);
		}

		if (type == ObjectiveGameCattleType.OPCT_COLLECT_ADULT_CATTLE)
		{
			gs.Events.OnGameCattleCollectAdult.AddListener(OnGameCattle);
		}

		if (type == ObjectiveGameCattleType.OPCT_COLLECT_FERTILIZER)
		{
			gs.Events.OnGameCattleCollectFertilizer.AddListener(OnGameCattle);
		}

		if (type == ObjectiveGameCattleType.OPCT_PLACE)
		{
			gs.Events.OnGameCattlePlace.AddListener(OnGameCattle);
		}

		if (type == ObjectiveGameCattleType.OPCT_ENTER_CATTLE_AREA)
		{
			gs.Events.OnPlayerEnterCattleArea.AddListener(OnPlayerEnterCattleArea);
		}

        if (type == ObjectiveGameCattleType.OPCT_FOOD_CATTLE)
        {
            gs.Events.OnGameCattleFood.AddListener(OnGameCattle);
        }

        if (type == ObjectiveGameCattleType.OPCT_WATER_CATTLE)
        {
            gs.Events.OnGameCattleWater.AddListener(OnGameCattle);
        }
    }

	public void OnDisable()
	{
		// gs is only assigned in OnEnable, so unsubscribing is skipped if that never ran.
		if (gs != null)
		{
			if (type == ObjectiveGameCattleType.OPCT_COLLECT_MILK)
			{
				gs.Events.OnGameCattleCollectMilk.RemoveListener(OnGameCattle);
			}

			if (type == ObjectiveGameCattleType.OPCT_COLLECT_ADULT_CATTLE)
			{
				gs.Events.OnGameCattleCollectAdult.RemoveListener(OnGameCattle);
			}

			if (type == ObjectiveGameCattleType.OPCT_COLLECT_FERTILIZER)
			{
				gs.Events.OnGameCattleCollectFertilizer.RemoveListener(OnGameCattle);
			}

			if (type == ObjectiveGameCattleType.OPCT_PLACE)
			{
				gs.Events.OnGameCattlePlace.RemoveListener(OnGameCattle);
			}

			if (type == ObjectiveGameCattleType.OPCT_ENTER_CATTLE_AREA)
			{
				gs.Events.OnPlayerEnterCattleArea.RemoveListener(OnPlayerEnterCattleArea);
			}

            if (type == ObjectiveGameCattleType.OPCT_FOOD_CATTLE)
            {
                gs.Events.OnGameCattleFood.RemoveListener(OnGameCattle);
            }

            if (type == ObjectiveGameCattleType.OPCT_WATER_CATTLE)
            {
                gs.Events.OnGameCattleWater.RemoveListener(OnGameCattle);
            }
        }
	}

	public void OnPlayerEnterCattleArea(CattleArea area)
	{
		currentAmount += 1;

		// Uses >=, so an amount of zero or less is met on the first event, and every later event
		// sets Fulfilled again.
		if (currentAmount >= amount)
		{
			mop.objective.Fulfilled = true;
		}
	}

	public void OnGameCattle(GameCattle cattle)
	{
		currentAmount += 1;

		if (currentAmount >= amount)
		{
			mop.objective.Fulfilled = true;
		}
	}
}
