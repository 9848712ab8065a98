/*
 * Completes when any primary objective of its mission is fulfilled before time runs out. Once the
 * timer on the object named Time reaches targetSeconds, the objective is made unavailable, and
 * later primary completions no longer fulfil it.
 */
using UnityEngine;

public class ObjectiveTimer : MonoBehaviour 
{
	public MissionObjectiveProxy mop;

	public float targetSeconds;

	private float currentTime;



	// Use this for initialization
	void Start () 
	{
		foreach(MissionObjective obj in mop.objective.owner.objectives) 
		{
			if (obj.type == MissionObjective.ObjectiveType.OT_PRIMARY) 
			{
				obj.OnObjectiveFulfilled.AddListener(OnObjectiveFulfilled);
			}
		}
		
		currentTime = 0;
	}

	public void OnObjectiveFulfilled(MissionObjective obj) 
	{
		if(mop.objective.Available)
		{
			mop.objective.Fulfilled = true;
		}
	}
	
	public void Update () 
	{
		if(!mop.objective.Fulfilled)
		{
			// Without a Time object, the last value read is kept.
			if(GameObject.Find("Time"))
				currentTime = GameObject.Find("Time").GetComponent<SimpleStatsTimer>().time;
			
			if(currentTime >= targetSeconds)
			{
				mop.objective.Available = false;
			}
		}
	}
}
