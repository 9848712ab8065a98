/*
 * Tags a scene object with a mission object type; apple crate is the only named kind.
 */
using UnityEngine;

public class MissionObject : MonoBehaviour
{
    public enum MissionObjectType
    {
        MOT_APPLE_CRATE,
        MOT_UNKNOWN
    }
    public MissionObjectType type;
}
