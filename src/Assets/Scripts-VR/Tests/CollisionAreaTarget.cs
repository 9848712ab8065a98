/*
 * Empty marker component that CollisionAreaTest looks for on colliders entering its trigger.
 */
using UnityEngine;

public class CollisionAreaTarget : MonoBehaviour
{
}
