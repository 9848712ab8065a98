/*
 * An object a carrier can hold. Loading disables its listed colliders and fires onLoad, and
 * unloading re-enables them and fires onUnload. Use raises the use event, which is relayed to the
 * global system while enabled, and then destroys the object.
 */
using VR.Events;
using UnityEngine;
using UnityEngine.Events;

public class ObjectForPickup : MonoBehaviour {

	[HideInInspector]
	public bool loaded;

	public DynamicObject owner;

	public Rigidbody body;
	public Collider[] colliders;

	public ObjectSlotLoader loaderUIPrefab;
	private ObjectSlotLoader loaderUI;

	public UnityEvent onLoad;
	public UnityEvent onUnload;

	public ObjectEvent onUse;

	private VR_GameSystem gs;

	private void Start()
	{
		loaded = false;
		if(body == null)
		{
			body = rigidbody;
		}
	}

	public void OnEnable()
	{
		if(gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		onUse.AddListener(gs.Events.OnObjectUse.Invoke);
	}

	public void OnDisable()
	{
		if(gs != null)
		{
			onUse.RemoveListener(gs.Events.OnObjectUse.Invoke);
		}
	}

	public void SetLoaded()
	{
		// The loaded flag makes repeated calls do nothing, so colliders are not toggled and the
		// event does not fire twice.
		if(!loaded)
		{
			loaded = true;
			
			foreach(Collider c in colliders)
			{
				c.enabled = false;
			}

			onLoad.SafeInvoke();
		} 
	}

	public void SetUnloaded()
	{
		if(loaded)
		{
			loaded = false;
			
			foreach(Collider c in colliders)
			{
				c.enabled = true;
			}

			onUnload.SafeInvoke();
		}
	}

	public void ShowUI( ObjectCarrier c){
		// One loader UI is created per object at a time; HideUI drops the reference, so the next
		// ShowUI creates a new one.
		if (loaderUI == null) {
			loaderUI = Instantiate (loaderUIPrefab);
			loaderUI.SetCarrier(c);
			loaderUI.SetObject(this);
			loaderUI.transform.SetParent (transform, false);
		}
	}

	public void HideUI(){
		if (loaderUI != null) {
			loaderUI.Hide ();
			loaderUI = null;
		}
	}

	public void Use()
	{
		onUse.SafeInvoke (new ObjectEventInfo(this));
		Destroy (gameObject);
	}
}
