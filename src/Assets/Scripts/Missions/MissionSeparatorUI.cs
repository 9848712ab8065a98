/*
 * Holds the RectTransform that MissionPanel uses to place and measure a separator.
 */
using UnityEngine;

public class MissionSeparatorUI : MonoBehaviour
{
    public RectTransform rectTransform;

}
