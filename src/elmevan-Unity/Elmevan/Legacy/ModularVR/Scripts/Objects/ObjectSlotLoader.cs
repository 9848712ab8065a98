/*
 * UI component bound to one carrier and one object. It loads the object into that carrier at most
 * once and requires both to be set. Its Hide method only fires onHide.
 */
using VR.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ObjectSlotLoader : MonoBehaviour {

	public UnityEvent onHide;

	private ObjectCarrier carrier;
	private ObjectForPickup obj;

	private bool loaded;

	public void Start()
	{
		loaded = false;
	}

	public void SetCarrier(ObjectCarrier c)
	{
		carrier = c;
	}

	public void SetObject(ObjectForPickup o)
	{
		obj = o;
	}

	public void Load()
	{
		if(!loaded && carrier != null && obj != null)
		{
			carrier.Load(obj);

			loaded = true;
		}
	}

	public void Hide()
	{
		onHide.SafeInvoke ();
	}
}
