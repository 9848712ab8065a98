/*
 * Offers dynamic pickup objects in this trigger to a carrier while it has free slots. Each offered
 * object shows its UI and is remembered. The list is cleared and every UI hidden when the carrier
 * reports it is full, or per object when it leaves the trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerObjectLoader : MonoBehaviour 
{
	public ObjectCarrier carrier;
	private List<ObjectForPickup> objects = new List<ObjectForPickup>();

    void Start()
    {
        // Registered in Start, so the carrier must be assigned before the scene starts.
        carrier.onFullEvent.AddListener(OnCarrierFull);
    }

	void OnTriggerEnter(Collider col) 
	{
		// Objects that enter while the carrier is full are neither offered nor remembered, even if
		// slots free up later while they stay inside.
		if(col.CompareTag(GameObjectTags.Dynamic) && carrier.FreeSlots > 0)
		{
			var obj = col.GetComponent<ObjectForPickup>();
			if(obj != null)
			{
				objects.Add(obj);
				obj.ShowUI(carrier);
			}
		}
	}

    public void OnCarrierFull()
    {
        foreach(var obj in objects)
        {
            obj.HideUI();
        }
        objects.Clear();
    }

	void OnTriggerExit(Collider col)
	{
		if(col.CompareTag(GameObjectTags.Dynamic))
		{
			var obj =  col.GetComponent<ObjectForPickup>();
			if(obj != null)
			{
				// HideUI runs for any pickup that leaves, whether or not it was offered.
				obj.HideUI();
				if(objects.Contains(obj))
				{
					objects.Remove(obj);
				}

			}
		}
	}
}
