using UnityEngine;
using VR.Events;

/// <summary>
/// One animal on a spot. Age, milk and fertilizer grow on a repeating timer; water and food change
/// only through ApplyWater and ApplyFood.
/// </summary>
public class GameCattle : MonoBehaviour
{
	//Ratio that needs to be met to count a parameter as fully fulfilled
	[Tooltip("Ratio that needs to be meet to count a parameter as 100% fulfilled.")]
	public float fulfillRatio = 0.8f;

	//The spot the cattle is on
	[HideInInspector]
	public CattleSpot cattleSpotOwner;

	[SerializeField]
	private float minScale;
	[SerializeField]
	private float maxScale;

	//The type of cattle
	public string type;

	//A reference to the milk prefab
	[Tooltip("Milk that is produced by the cattle.")]
	public DynamicObject milkPrefab;

	//A reference to the fertilizer prefab
	[Tooltip("Fertilizer that is produced by the cattle.")]
	public DynamicObject fertilizerPrefab;

	//A reference to the adult cow prefab
	[Tooltip("Adult cow that is produced by aging fully.")]
	public DynamicObject adultCattlePrefab;

	//Cow parameters
	[SerializeField]
	float age;
	[SerializeField]
	float maxAge;

	[SerializeField]
	float water;
	[SerializeField]
	float maxWater;
	[SerializeField]
	float food;
	[SerializeField]
	float maxFood;

	//How much milk is got every second
	[Tooltip("Every second milkRatio milks are appearing on the cattle.")]
	[SerializeField]
	float milkRatio;
	[SerializeField]
	float milk;
	[SerializeField]
	float maxMilk;

	//How much fertilizer is got every second
	[Tooltip("Every second fertilizerRatio fertilizers are appearing on the cattle.")]
	[SerializeField]
	float fertilizerRatio;
	[SerializeField]
	float fertilizer;
	[SerializeField]
	float maxFertilizer;

	//Event that is triggered when the cattle gets watered
	[HideInInspector]
	public GameCattleEvent OnGameCattleWater;
	//Event that is triggered when the cattle gets food
	[HideInInspector]
	public GameCattleEvent OnGameCattleFood;
	//Event that is triggered when the collect milk
	[HideInInspector]
	public GameCattleEvent OnGameCattleCollectMilk;
	//Event that is triggered when the collect fertilizer
	[HideInInspector]
	public GameCattleEvent OnGameCattleCollectFertilizer;
	//Event that is triggered when the collect an adult cow
	[HideInInspector]
	public GameCattleEvent OnGameCattleCollectAdult;

	//A reference to the game system
	VR_GameSystem gs;

	//Returns the food amount scaled with the fulfill ratio
	public float FoodAmount
	{
		// Example: maxFood 10 and ratio 0.8 means food 8 already returns 1, and food 4 returns
		// 0.5.
		get { return Mathf.Clamp(food / (maxFood * fulfillRatio), 0, 1); }
	}

	//Returns the water amount scaled with the fulfill ratio
	public float WaterAmount
	{
		get { return Mathf.Clamp(water / (maxWater * fulfillRatio), 0, 1); }
	}

	//Returns the collectable milk amount
	public int MilkAmount
	{
		// Only whole units count; milk 2.7 reports 2.
		get { return (int)Mathf.Floor(milk); }
	}

	//Returns the max amount of collectable milk from the cattle
	public int MaxMilkAmount
	{
		get { return (int)maxMilk; }
	}

	//Returns the collectable fertilizer amount
	public int FertilizerAmount
	{
		get { return (int)Mathf.Floor(fertilizer); }
	}

	//Returns the max amount of collectable fertilizer from the cattle
	public int MaxFertilizerAmount
	{
		get { return (int)maxFertilizer; }
	}

	//Returns the current and the maximum age
	public float Age { get { return age; } }
	public float MaxAge { get { return maxAge; } }

	//Returns the quality in respect to the difference of both actual values
	//to the both max values
	private float GetQuality()
	{
		//Max value factor
		float max = fulfillRatio * 2;

		//Actual value factor
		//Includes the amount of both food and water
		float actual = water / maxWater + food / maxFood;

		//Calculate quality
		float quality = actual / max;

		//Always clamp quality value between 0 and 1
		return Mathf.Clamp(quality, 0f, 1f);
	}

	[Tooltip("Delta time used in the update methods.")]
	private float timeDelta = 1f;

	//Makes the cattle fully grown.
	//For hotkeys only, should be ignored in normal gameplay
	public void SetAgeToMax()
	{
		age = maxAge;
	}

	//Changes the scale of the cattle depending on
	//its current age. The maximum is reached when the
	//age reaches the age limit
	private void UpdateScale()
	{
		// maxAge must be non-zero. UpdateAge keeps f within 0..1. Example: scale 0.5..1 at half
		// age gives 0.75.
		float f = age/maxAge;
		Vector3 scale = new Vector3();
		float s = Mathf.Lerp(minScale, maxScale, f);
		scale.Set(s, s, s);
		transform.localScale = scale;
	}

	//Updates the amount of milk depending on the cattle update ratio
	private void UpdateMilk()
	{
		// Each tick adds milkRatio * timeDelta, then caps the result at maxMilk.
		milk += milkRatio * timeDelta;
		milk = Mathf.Clamp(milk, 0, maxMilk);
	}

	//Updates the amount of fertilzer depending on the cattle update ratio
	private void UpdateFertilizer()
	{
		fertilizer += fertilizerRatio * timeDelta;
		fertilizer = Mathf.Clamp(fertilizer, 0, maxFertilizer);
	}

	//Updates the age depending on the ratio and update of the cattle
	private void UpdateAge()
	{
		// Age stops at maxAge and then never changes here.
		if(age < maxAge)
		{
			age += timeDelta;

			if(age > maxAge)
				age = maxAge;
		}
	}

	public void OnEnable()
	{
		if(gs == null)
			gs = VR_GameSystem.Inst;

		OnGameCattleWater.AddListener(gs.Events.OnGameCattleWater.Invoke);
		OnGameCattleFood.AddListener(gs.Events.OnGameCattleFood.Invoke);
		OnGameCattleCollectMilk.AddListener(gs.Events.OnGameCattleCollectMilk.Invoke);
		OnGameCattleCollectFertilizer.AddListener(gs.Events.OnGameCattleCollectFertilizer.Invoke);
		OnGameCattleCollectAdult.AddListener(gs.Events.OnGameCattleCollectAdult.Invoke);
		// First call after timeDelta seconds, then every timeDelta / simulationSpeed. With speed
		// 2, ticks come every 0.5 s but each still adds timeDelta, so time runs twice as fast. The
		// method is found by its name string, so renaming UpdateInvoke stops the timer.
		InvokeRepeating("UpdateInvoke", timeDelta, timeDelta / gs.GC.cattleContents.simulationSpeed);
	}

	public void OnDisable()
	{
		if(gs != null)
		{
			OnGameCattleWater.RemoveListener(gs.Events.OnGameCattleWater.Invoke);
			OnGameCattleFood.RemoveListener(gs.Events.OnGameCattleFood.Invoke);
			OnGameCattleCollectMilk.RemoveListener(gs.Events.OnGameCattleCollectMilk.Invoke);
			OnGameCattleCollectFertilizer.RemoveListener(gs.Events.OnGameCattleCollectFertilizer.Invoke);
			OnGameCattleCollectAdult.RemoveListener(gs.Events.OnGameCattleCollectAdult.Invoke);
		}
		// Stops the repeat, so re-enabling does not run two timers.
		CancelInvoke();
	}

	/// <summary>
	/// A negative amount removes water, floored at 0. The event fires even when clamping leaves the
	/// value unchanged.
	/// </summary>
	public void ApplyWater(float amount = 1)
	{
		//Add water to the cattle
		water += amount;

		//Clamp between bounds
		water = Mathf.Clamp(water, 0, maxWater);

		OnGameCattleWater.SafeInvoke(this);
	}

	public void ApplyFood(float amount = 1)
	{
		//Add food amount to the cattle
		food += amount;

		//Clamp between bounds
		food = Mathf.Clamp(food, 0, maxFood);

		OnGameCattleFood.SafeInvoke(this);
	}

	//Reduces the amount of collectable milk if u have any
	public void GetMilk(float amount = 1)
	{
		// Availability is not checked first; the clamp floors milk at 0 and the event still fires.
		milk -= amount;

		milk = Mathf.Clamp(milk, 0, maxMilk);

		OnGameCattleCollectMilk.SafeInvoke(this);
	}

	//Reduces the amount of collectable fertilizer if u have any
	public void GetFertilizer(float amount = 1)
	{
		fertilizer -= amount;

		fertilizer = Mathf.Clamp(fertilizer, 0, maxFertilizer);

		OnGameCattleCollectFertilizer.SafeInvoke(this);
	}

	//Collects an adult cow from the current cow.
	//The age will be reset, however that has not to be handled
	//here but can be managed by the caller
	//This object will destroy itself
	public void GetAdult()
	{
		// The event fires before Destroy, and Destroy is deferred, so listeners still see a live
		// object.
		OnGameCattleCollectAdult.SafeInvoke(this);
		Destroy(gameObject);
	}

	public void UpdateInvoke()
	{
		// Age updates first so the scale uses the new age.
		UpdateAge();
		UpdateScale();
		UpdateMilk();
		UpdateFertilizer();
	}
}
