// A stand-in of the Unity engine: colliders, rigidbodies and joints. The host sends the trigger and collision
// messages; a non-kinematic body moves by its velocity each fixed step, and a joint then holds its connected body.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public void WakeUp() { }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			transform.position += velocity * dt;
		}
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum ConfigurableJointMotion { Locked = 0, Limited = 1, Free = 2 }

	// A joint holds its connected body at the pose it had, seen from the joint's own body, when it was connected.
	public class Joint : Component
	{
		[SerializeField] Rigidbody m_ConnectedBody;
		Vector3 heldPosition;
		Quaternion heldRotation;
		public Vector3 anchor, connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;

		public Rigidbody connectedBody
		{
			get { return m_ConnectedBody; }
			set
			{
				m_ConnectedBody = value;
				if (value == null) return;
				heldPosition = transform.InverseTransformPoint(value.transform.position);
				heldRotation = Quaternion.Inverse(transform.rotation) * value.transform.rotation;
			}
		}

		internal void Step()
		{
			if (m_ConnectedBody == null) return;
			m_ConnectedBody.transform.position = transform.TransformPoint(heldPosition);
			m_ConnectedBody.transform.rotation = transform.rotation * heldRotation;
			Rigidbody own = GetComponent<Rigidbody>();
			if (own != null) m_ConnectedBody.velocity = own.velocity;
		}
	}

	public struct SoftJointLimit
	{
		public float limit { get; set; }
	}

	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion, yMotion, zMotion;
		public SoftJointLimit angularYLimit;
	}

	[Serializable]
	public struct LayerMask
	{
		[SerializeField] int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { m_Mask = mask }; }
	}
}
