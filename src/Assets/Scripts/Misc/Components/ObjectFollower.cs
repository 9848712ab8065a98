/*
 * Copies a target's world position and Euler angles onto this object each LateUpdate, axis by
 * axis, plus fixed offsets. Each followed axis is either snapped to the target value or, with
 * damping, moved a fraction of the remaining gap every frame. UseCurrentPositionOffset and
 * UseCurrentAngleOffset record the present spacing so following starts without a jump; both need
 * target to be set.
 */
using UnityEngine;

public class ObjectFollower : MonoBehaviour 
{
	public Transform target;

	public bool followPosition;

	public Vector3 positionOffset;
	public bool followPosX;
	public bool followPosY;
	public bool followPosZ;
	public bool dampPosition;
	/// <summary>
	/// Per-second rate for damped following: with damping 1 and a 0.02 s frame, a 10 unit gap
	/// closes by 0.2 units that frame.
	/// </summary>
	public float positionDamping = 1.0f;


	public bool followAngle;


	public Vector3 angleOffset;
	public bool followAngX;
	public bool followAngY;
	public bool followAngZ;
	public bool dampAngle;
	public float angleDamping = 1.0f;

	public void UseCurrentPositionOffset()
	{
		Transform tr = GetComponent<Transform>();

		positionOffset = tr.position - target.position;
	}

	public void UseCurrentAngleOffset()
	{
		Transform tr = GetComponent<Transform>();
		
		angleOffset = tr.eulerAngles - target.eulerAngles;
		angleOffset.Normalize360();
	}

	private void FollowPosition()
	{
		Vector3 objPos = transform.position;
		Vector3 tPos = target.position;
		
		if (!dampPosition)
		{
			if (followPosX)
			{
				objPos.x = (tPos.x + positionOffset.x);
			}
			if (followPosY)
			{
				objPos.y = (tPos.y + positionOffset.y);
			}
			if (followPosZ)
			{
				objPos.z = (tPos.z + positionOffset.z);
			}
		}
		else
		{
			if (followPosX)
			{
				objPos.x += (tPos.x + positionOffset.x - objPos.x) * positionDamping * Time.deltaTime;
			}
			if (followPosY)
			{
				objPos.y += (tPos.y + positionOffset.y - objPos.y) * positionDamping * Time.deltaTime;
			}
			if (followPosZ)
			{
				objPos.z += (tPos.z + positionOffset.z - objPos.z) * positionDamping * Time.deltaTime;
			}
		}
		
		transform.position = objPos;
	}
	
	private void FollowAngle()
	{
		Vector3 tAngle = target.eulerAngles;
		Vector3 objAngle = transform.eulerAngles;
		
		if (!dampAngle)
		{
			if (followAngX)
			{
				objAngle.x = (tAngle.x + angleOffset.x);
			}
			if (followAngY)
			{
				objAngle.y = (tAngle.y + angleOffset.y);
			}
			if (followAngZ)
			{
				objAngle.z = (tAngle.z + angleOffset.z);
			}

			transform.eulerAngles = objAngle;
		}
		else
		{
			float angDiff;
			float angDiff360;

			if (followAngX)
			{
				float targetAngle = (tAngle.x + angleOffset.x);
				angDiff = targetAngle - objAngle.x;
				// Mathf.DeltaAngle gives the shortest signed difference, and the smaller of it and
				// the raw difference is used, so an object at 350 with target 10 turns by +20
				// rather than -340.
				angDiff360 = Mathf.DeltaAngle(objAngle.x, targetAngle);

				if(Mathf.Abs(angDiff) > Mathf.Abs(angDiff360))
				{
					angDiff = angDiff360;
				}
				
				objAngle.x += angDiff * angleDamping * Time.deltaTime;
			}
			if (followAngY)
			{
				float targetAngle = (tAngle.y + angleOffset.y);
				angDiff = targetAngle - objAngle.y;
				
				angDiff360 = Mathf.DeltaAngle(objAngle.y, targetAngle);
				
				if(Mathf.Abs(angDiff) > Mathf.Abs(angDiff360))
				{
					angDiff = angDiff360;
				}
				
				objAngle.y += angDiff * angleDamping * Time.deltaTime;
			}
			if (followAngZ)
			{
				float targetAngle = (tAngle.z + angleOffset.z);
				angDiff = targetAngle - objAngle.z;
				
				angDiff360 = Mathf.DeltaAngle(objAngle.z, targetAngle);
				
				if(Mathf.Abs(angDiff) > Mathf.Abs(angDiff360))
				{
					angDiff = angDiff360;
				}
				
				objAngle.z += angDiff * angleDamping * Time.deltaTime;
			}

			transform.eulerAngles = objAngle;
		}
	}

	/// <summary>
	/// Runs in LateUpdate, after the target has moved this frame. Nothing happens while target is
	/// null, and position is applied before angle.
	/// </summary>
	private void LateUpdate()
	{
		if(target != null)
		{
			if(followPosition)
			{
				FollowPosition();
			}

			if(followAngle)
			{
				FollowAngle();
			}
		}
	}
}
