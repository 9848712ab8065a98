/*
 * Marks its objective fulfilled whenever MinimapOpened is called.
 */
using UnityEngine;

public class ObjectiveOpenMinimap : MonoBehaviour 
{
	public MissionObjectiveProxy mop;
	private VR_GameSystem gs;

	public void MinimapOpened()
	{
		mop.objective.Fulfilled = true;
	}
}
