/*
 * Every frequency seconds, enables each listed object whose horizontal distance to the target is
 * below distance and disables the rest. Nothing changes while target is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class DistanceObjectOccluder : MonoBehaviour 
{
	public Vector3 offset;
	public GameObject[] objectsToOcclude;

	public float distance;
	public Transform target;

	[Range(0.1f, 1.0f)]
	public float frequency;


	float currentTime = 0;


	public void SetTarget(GameObject go)
	{
		if(go != null)
			target = go.transform;
		else
			target = null;
	}
	
	public void SetTarget(Transform value)
	{
		target = value;
	}

	public void ClearTarget()
	{
		target = null;
	}


	/// <summary>
	/// Replaces the list with direct children only; with no children, the existing list is kept.
	/// </summary>
	public void SetChildrenAsOccludees()
	{
		Transform tr = GetComponent<Transform>();

		List<Transform> childrenObjects = new List<Transform>();

		// Collect all of the children
		foreach (Transform child in tr)
		{
			childrenObjects.Add(child);
		}    

		if (childrenObjects.Count > 0) 
		{
			objectsToOcclude = new GameObject[childrenObjects.Count];

			int index = 0;
			foreach (Transform child in childrenObjects) 
			{
				objectsToOcclude[index] = child.gameObject;
				index++;
			}
		}
	}

	void Update () 
	{
		if(target != null)
		{
			currentTime += Time.deltaTime;
			if(currentTime > frequency)
			{
				// Subtracting keeps the overshoot: with frequency 0.5, an accumulated 0.52 runs a
				// check and leaves 0.02.
				currentTime -= frequency;

				foreach(GameObject go in objectsToOcclude)
				{
					Vector3 dir = go.transform.position + offset - target.position;
					// Height is dropped so only XZ distance counts.
					dir.y = 0;

					if(dir.magnitude < distance)
					{
						go.SetActive(true);
					}
					else
					{
						go.SetActive(false);
					}
				}
			}
		}
	}
}
