/*
 * Lets the user drag a UI element by the pointer and snaps it back when released. Start records
 * the resting anchored position. Each drag event offsets that position by how far the pointer has
 * moved since the drag began.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIDragTest : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public RectTransform target;
    public Vector2 posDifference;

    private Vector2 startPosition;
    private Vector2 pressPos;

    public void Start()
    {
        startPosition = target.anchoredPosition;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        pressPos = eventData.position;
    }

    public void OnDrag(PointerEventData data)
    {
        Vector2 diff = data.position - pressPos;
        target.anchoredPosition = startPosition + diff;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The element always returns to where Start found it, so a drag never leaves a lasting
        // move.
        target.anchoredPosition = startPosition;
    }
}
