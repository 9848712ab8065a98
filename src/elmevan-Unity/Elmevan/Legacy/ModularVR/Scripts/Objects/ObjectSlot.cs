/*
 * One carrier slot: its local position, the loaded object and that object's previous parent.
 */
using UnityEngine;

[System.Serializable]
public class ObjectSlot {

	public Vector3 positionOffset;

	[HideInInspector]
	public ObjectForPickup obj;
	[HideInInspector]
	public Transform lastParent;
}
