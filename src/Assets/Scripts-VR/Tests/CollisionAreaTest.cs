/*
 * Models a box collider's volume as an axis-aligned world area and as a grid of nodes in the XZ
 * plane, and tracks one marked object inside its trigger. OnEnable recalculates the area bounds
 * every time but builds the node grid only once. Entering the trigger records the first collider's
 * CollisionAreaTarget and starts a coroutine. That coroutine runs until the target is gone or the
 * flag is cleared. Leaving the trigger clears the target only when the collider that leaves
 * carries that same target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollisionAreaTest : MonoBehaviour
{
    /// <summary>
    /// Grid cell holding its own column x and row y; the row index runs along the world Z axis.
    /// </summary>
    [System.Serializable]
    public class AreaNode
    {
        public int x, y;

        public AreaNode(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }
	public BoxCollider	collider;
	/// <summary>
	/// The minimum and maximum corners of the collider box in world space. They are computed by
	/// adding the collider centre and size to the transform position, so rotation and scale are not
	/// applied.
	/// </summary>
	Vector3				areaStartPos;
    Vector3             areaEndPos;

    public GameObject targetColliderParent;

    public float fillPercentage = 1.0f;
    /// <summary>
    /// Indexed as [x, z-row]. It stays null until CreateAreaNodes succeeds, and it also stays null
    /// if the collider has no extent on X or Z.
    /// </summary>
    public AreaNode[,] areaNodes = null;
    CollisionAreaTarget target;

    public float colliderDistance;
    public float colliderSize;

    /// <summary>
    /// Keeps more than one tracker coroutine from being started; it is also the loop condition that
    /// stops the running one.
    /// </summary>
    bool targetTrackerRunning = false;

    void OnEnable()
	{
		// The bounds are refreshed on every enable, so they follow the transform's position at
		// that moment. The grid is not rebuilt once it exists.
		CalculateAreaPos();
        if (areaNodes == null)
        {
            CreateAreaNodes();
        }
	}

    void CalculateAreaPos()
    {
        Vector3 parentPos = GetComponent<Transform>().position;
        Vector3 collCenter = collider.center;
        Vector3 collSize = collider.size;
        // Example: position (0,0,0), centre (0,1,0) and size (4,2,6) give a start of (-2,0,-3) and
        // an end of (2,2,3).
        areaStartPos = parentPos + collCenter - collSize * 0.5f;
        areaEndPos = parentPos + collCenter + collSize * 0.5f;
    }

    void WorldToAreaNodeID(Vector3 pos)
    {
     
    }

    /// <summary>
    /// Turns a world position into an offset from the area's minimum corner, in place.
    /// </summary>
    void WorldToAreaPos(ref Vector3 pos)
    {
        pos = pos - areaStartPos;
    }

    /// <summary>
    /// Inverse of WorldToAreaPos: adds the minimum corner back onto the offset.
    /// </summary>
    void AreaToWorldPos(ref Vector3 pos)
    {
        pos = areaStartPos + pos;
    }
	
    /// <summary>
    /// Bounds are inclusive on all three axes, so a point exactly on a face counts as inside.
    /// </summary>
    public bool IsInAreaXYZ(Vector3 pos)
    {
        if(areaStartPos.x <= pos.x && pos.x <= areaEndPos.x &&
            areaStartPos.y <= pos.y && pos.y <= areaEndPos.y &&
            areaStartPos.z <= pos.z && pos.z <= areaEndPos.z)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same test as IsInAreaXYZ with height ignored; any Y passes.
    /// </summary>
    public bool IsInAreaXZ(Vector3 pos)
    {
        if (areaStartPos.x <= pos.x && pos.x <= areaEndPos.x &&
            areaStartPos.z <= pos.z && pos.z <= areaEndPos.z)
        {
            return true;
        }

        return false;
    }

    void CreateAreaNodes()
    {
        Vector3 parentPos = GetComponent<Transform>().position;
        Vector3 collCenter = collider.center;
        Vector3 collSize = collider.size;

        // fillPercentage scales the half extents around the centre, so 0.5 covers the middle half
        // of the box on each axis.
        float x1 = parentPos.x + collCenter.x - collSize.x * 0.5f * fillPercentage;
        float z1 = parentPos.z + collCenter.z - collSize.z * 0.5f * fillPercentage;

        float x2 = parentPos.x + collCenter.x + collSize.x * 0.5f * fillPercentage;
        float z2 = parentPos.z + collCenter.z + collSize.z * 0.5f * fillPercentage;

        float sizeX = x2 - x1;
        float sizeZ = z2 - z1;
        if (sizeX <= 0.0f)
        {
            return;
        }
        if (sizeZ <= 0.0f)
        {
            return;
        }
        // Node count per axis is the span divided by the spacing, truncated, plus one so both
        // edges get a node. For example, a span of 10 with colliderDistance 3 gives 3 + 1 = 4
        // nodes.
        int xSize = (int)(sizeX / colliderDistance) + 1; 
        int ySize = (int)(sizeZ / colliderDistance) + 1;

        areaNodes = new AreaNode[xSize, ySize];
        
        // fill nodes
        for (int y = 0; y < ySize; ++y)
        {
            for (int x = 0; x < xSize; ++x)
            {
                AreaNode node = new AreaNode(x, y);
                areaNodes[x, y] = node;
            }
        }
    }

    void RunTargetTracker(bool value)
    {
        // Calls that repeat the current state are ignored, so a second enter cannot start a second
        // coroutine.
        if(targetTrackerRunning == value)
        {
            return;
        }

        targetTrackerRunning = value;
        if(value)
        {
            StartCoroutine(TargetTrackerIE());
        }
    }

    System.Collections.IEnumerator TargetTrackerIE()
    {
        while (targetTrackerRunning)
        {
            // A lost target clears the flag itself, so the loop ends after the pending waits
            // without OnTriggerExit being called.
            if (target == null)
            {
                targetTrackerRunning = false;
                yield return null;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (target == null)
        {
            // The first collider to enter is taken even without a CollisionAreaTarget. In that
            // case target stays null and the tracker stops itself on its first pass.
            target = col.GetComponent<CollisionAreaTarget>();
            RunTargetTracker(true);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(target != null)
        {
            CollisionAreaTarget tar = col.GetComponent<CollisionAreaTarget>();
            // Other colliders leaving do not end tracking; only the recorded target does.
            if (tar == target)
            {
                RunTargetTracker(false);
                target = null;
            }
        }
    }
}
