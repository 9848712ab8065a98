/*
 * Couples an Attachment's rigidbody to a vehicle rigidbody through a ConfigurableJoint created at
 * runtime. Entering a trigger tagged as a trailer hook stores the Attachment as the pending target
 * and opens the attachment panel. Attach then joins that target, and Detach destroys the joint.
 * Each side raises its local event, and while the component is enabled those events are relayed to
 * the global vehicle attach and detach events.
 */
using VR.Events;
using UnityEngine;

public class AttachmentSlot : MonoBehaviour
{
	
	public Rigidbody hookOwnerRigidbody;

	public ConfigurableJoint hookJointPrefab;

	public Vector3 angleOffset;

	/// <summary>
	/// Added by Attach to the hookOwnerRigidbody's object and destroyed by Detach; hookJointPrefab
	/// is only checked for null in Start.
	/// </summary>
	private ConfigurableJoint hookJoint;

	private Attachment attachment;

	private Attachment attachTarget;

	public AudioClip connectSound;
	public AudioClip disconnectSound;

	/// <summary>
	/// Set by Attach and cleared by Detach; OnTriggerExit reads it to keep the panel open while
	/// something is attached.
	/// </summary>
	private bool attached = false;

	public AttachmentEvent onAttachEvent;
	public AttachmentEvent onDetachEvent;

	public Attachment Attached{get{return attachment;} private set{attachment = value;}}

	private VR_GameSystem gs;

	public Vehicle vehicle;

	public void Start()
	{
		if(hookJointPrefab == null)
		{
			Debug.LogError("[AttachmentSlot]: There's no hookJointPrefab set up! It is required for the script to work.");
		}
		if(connectSound == null)
		{
			connectSound = VR_GameSystem.Inst.Audio.NullClip;
		}
		if(disconnectSound == null)
		{
			disconnectSound = VR_GameSystem.Inst.Audio.NullClip;
		}
	}

	public void OnEnable()
	{
		if(gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		onAttachEvent.AddListener(gs.Events.OnVehicleAttach.Invoke);
		onDetachEvent.AddListener(gs.Events.OnVehicleDetach.Invoke);
	}

	public void OnDisable()
	{
		if(gs != null)
		{
			onAttachEvent.RemoveListener(gs.Events.OnVehicleAttach.Invoke);
			onDetachEvent.RemoveListener(gs.Events.OnVehicleDetach.Invoke);
		}
	}

	public void Detach()
	{
		Destroy(hookJoint);
		VR_GameSystem.Inst.Audio.Play(disconnectSound, gameObject);

		attached = false;

		OnDetach();
	}

	public void Attach(Attachment obj)
	{
		attachTarget = obj;
		Attach();
	}

	public void Attach()
	{
		if(attachTarget == null)
		{
			return;
		}

		// Attaching the current attachment again does nothing; a different one replaces it, and
		// the old one is detached first so only one joint exists.
		if(attachment == attachTarget)
		{
			return;
		}
		if(attachment != null)
		{
			Detach();
		}

		attachment = attachTarget;

		hookJoint = hookOwnerRigidbody.gameObject.AddComponent<ConfigurableJoint>();
		hookJoint.autoConfigureConnectedAnchor = false;
		hookJoint.anchor = transform.localPosition;
		
		// The body's pose is saved, moved into alignment while the connected body is assigned,
		// then restored below, so the joint is configured against the aligned pose without a
		// visible jump.
		Quaternion rot = attachment.body.transform.rotation;
		Vector3 pos = attachment.body.transform.position;
		
		hookJoint.xMotion = ConfigurableJointMotion.Locked;
		hookJoint.yMotion = ConfigurableJointMotion.Locked;
		hookJoint.zMotion = ConfigurableJointMotion.Locked;
		SoftJointLimit limit = hookJoint.angularYLimit;
		limit.limit = attachment.angleLimit;
		hookJoint.angularYLimit = limit;

		attachment.body.transform.eulerAngles = hookJoint.transform.rotation.eulerAngles + angleOffset + attachment.angleOffset;
		// Places the body so the Attachment's local point lands on the hook position under the new
		// rotation.
		attachment.body.transform.position = hookJoint.transform.position - attachment.body.transform.rotation * attachment.transform.localPosition ;

		hookJoint.connectedAnchor = attachment.posOffset;
		hookJoint.connectedBody = attachment.body;

		VR_GameSystem.Inst.Audio.Play(connectSound, hookJoint.gameObject);

		attached = true;

		attachment.body.transform.rotation = rot;
		attachment.body.transform.position = pos;

		OnAttach();
	}

	private void OnAttach()
	{
		attachment.slot = this;
		attachment.OnAttach(this);

		onAttachEvent.SafeInvoke(new AttachmentEventInfo(attachment, this));
	}

	private void OnDetach()
	{
		// Raised before the references are cleared so listeners still receive the detached
		// Attachment.
		onDetachEvent.SafeInvoke(new AttachmentEventInfo(attachment, this));

		attachment.OnDetach(this);
		attachment.slot = null;
		attachment = null;
	}

	private void FixedUpdate()
	{
		if(attachment != null)
		{
			// Woken every physics step so the attached body keeps simulating while it is being
			// pulled.
			attachment.body.WakeUp();
		}

	}

	public void OnTriggerEnter(Collider col)
	{
		if(GameObjectTags.VehicleTrailer.Equals(col.tag))
		{
			attachTarget = col.GetComponent<Attachment>();
			if(attachTarget != null)
			{
				VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.slot = this;
				VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.target = attachTarget;
				VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.Show();
			}
		}
	}

	public void OnTriggerExit(Collider col)
	{
		if(GameObjectTags.VehicleTrailer.Equals(col.tag))
		{
			// The pending target is dropped, but the panel is hidden only when nothing is
			// attached.
			attachTarget = null;
			if(!attached)
			{
				VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.Hide();
				VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.slot = null;
			}
		}
	}
	
}
