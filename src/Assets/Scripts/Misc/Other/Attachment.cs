/*
 * Marks a rigidbody attachment as simulated while attached and kinematic while detached, and
 * raises inspector events carrying the attachment and slot. AttachmentEventInfo bundles that pair
 * and lets listeners read the attachment's vehicle.
 */
using UnityEngine;
using UnityEngine.Events;
using VR.Events;

public class Attachment : MonoBehaviour
{
    public Rigidbody body;

    public Vector3 posOffset;
    public Vector3 angleOffset;

    public float angleLimit = 60f;

    public Vehicle vehicle = null;

    [HideInInspector]
    public AttachmentSlot slot = null;

	public AttachmentEvent onAttachEvent;
	public AttachmentEvent onDetachEvent;

    public void OnDetach(AttachmentSlot slot)
    {
        // The kinematic state is set before listeners run, so they see the body already updated.
        body.isKinematic = true;
        onDetachEvent.SafeInvoke(new AttachmentEventInfo(this, slot));
    }

    public void OnAttach(AttachmentSlot slot)
    {
        body.isKinematic = false;
        onAttachEvent.SafeInvoke(new AttachmentEventInfo(this, slot));
    }
}

public class AttachmentEventInfo
{
    public Attachment attachment = null;
    public AttachmentSlot slot = null;

    public AttachmentEventInfo(Attachment attachmentObj, AttachmentSlot slotObj)
    {
        attachment = attachmentObj;
        slot = slotObj;
    }

	/// <summary>
	/// Returns VT_NONE when either the attachment or its vehicle is missing.
	/// </summary>
	public Vehicle.VehicleType GetVehicleType()
	{
		if(attachment != null)
		{
			if(attachment.vehicle == null)
			{
				return Vehicle.VehicleType.VT_NONE;
			}

			return attachment.vehicle.type;
		}

		return Vehicle.VehicleType.VT_NONE;
	}

	public Vehicle GetVehicle()
	{
		if(attachment != null)
		{
			return attachment.vehicle;
		}

		return null;
	}
}
