/*
 * Holds a RectTransform's layout values; Serializable so Unity can store them for GetData and
 * SetData.
 */
using UnityEngine;

[System.Serializable]
public class RectTransformData
{
    public Vector2 anchoredPosition;
    public Vector2 sizeDelta;
    public Vector2 anchorMin;
    public Vector2 anchorMax;
    public Vector2 pivot;
}
