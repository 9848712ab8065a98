/*
 * Declares a concrete event type whose listeners receive a MissionObjective.
 */
using UnityEngine;
using UnityEngine.Events;


public class MissionObjetiveEvent : UnityEvent<MissionObjective>
{
}
